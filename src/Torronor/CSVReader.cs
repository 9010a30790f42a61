using UnityEngine;
using System.Linq;
using System.Text.RegularExpressions;
namespace Torronor
{
public class CSVReader  {


	//returns the data as a grid of strings that can be
	//easily iterated through
	//csvData[column, row] is used (but note the indices are opposite what you may expect)
	//Sample Input
	    //WorldId,LevelId,PositionX,PositionY,Skin,Status
	    //1,1,1,1,#Hunchback_Symbol_1X_backtwist,Available
	    //1,2,1,2,#Hunchback_Symbol_1X_backtwist,Available
	    //1,3,2,2,#Hunchback_Symbol_1X_backtwist,LockByParent
	    //1,4,3,2,#Hunchback_Symbol_1X_backtwist,LockByParent
	

	public static void DebugOutputGrid(string[,] grid)
	{
		string textOutput = "";
		// GetUpperBound returns the last index. The grid has one extra column and row, so these
		// loops cover exactly the filled area.
		for (int y = 0; y < grid.GetUpperBound(1); y++) {
			for (int x = 0; x < grid.GetUpperBound(0); x++) {
				
				textOutput += grid[x,y];
				textOutput += "|";

			}
			textOutput += "\n";

		}
		Debug.Log (textOutput);
	}
	public static string[,] SplitCsvGrid(string csvText)
	{
	        // outer split \n
	    string[] lines = csvText.Split("\n"[0]);
	    
	    // finds the max width of row
	    int width = 0;
	    // The first pass finds the widest row. For example, rows of 6, 6 and 5 fields give width 6
	    // and a grid of 7 columns.
	    for (int i = 0; i < lines.Length; i++)
	    {
	        string[] row = SplitCsvLine(lines[i]);
	        width = Mathf.Max(width, row.Length);
	    }
	    
	    // creates new 2D string grid to output to
	    string[,] outputGrid = new string[width + 1,lines.Length + 1];
	    for (int y = 0; y < lines.Length; y++)
	    {
	        string[] row = SplitCsvLine(lines[y]);
	        for (int x = 0; x < row.Length; x++)
	        {
	            outputGrid[x,y] = row[x];
	            
	            // replaces "" with " in the output
	            outputGrid[x, y] = outputGrid[x, y].Replace("\"\"", "\"");
	        }
	    }
	    
	    return outputGrid;
	}
	

	public static string[] SplitCsvLine(string line)
	{
		// Each match is one field: an empty field via lookahead, a quoted field, or an unquoted
		// run, plus an optional trailing comma. Groups[1] is x because ExplicitCapture makes it
		// the only numbered group.
		return (from Match m in Regex.Matches(line,
		@"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
		RegexOptions.ExplicitCapture)
		select m.Groups[1].Value).ToArray();

	}  
	}
}
