// Data: CSVReader, JsonUtils, HTTPData and PoolUtils over a SpawnPool named "Pools". Nothing in the game
// calls CSVReader or the JSON text assets, so these go through the game's classes directly.
using PathologicalGames;
using Torronor;
using UnityEngine;
using Xunit;

public class DataTests : Play
{
	[Fact]
	public void CsvGridSplitsQuotedAndPlainFieldsKeepsEmptyOnesAndPrintsIt()
	{
		// The grid is indexed [column, row] and is one larger than the data each way: three
		// columns and three lines give 4 × 4; grid[1, 1] is row 1's empty LevelId, grid[2, 1] its
		// quoted Skin with doubled quotes made single and the comma kept.
		string[,] grid = CSVReader.SplitCsvGrid("WorldId,LevelId,Skin\n1,,\"a, \"\"b\"\"\"\n2,3,plain");
		Assert.Equal(4, grid.GetLength(0));
		Assert.Equal(4, grid.GetLength(1));
		Assert.Equal("", grid[1, 1]);
		Assert.Equal("a, \"b\"", grid[2, 1]);
		Assert.Equal("plain", grid[2, 2]);
		// Empty leading and trailing fields are kept and the final \r is dropped.
		Assert.Equal(new[] { "", "x", "" }, CSVReader.SplitCsvLine(",x,\r"));

		CSVReader.DebugOutputGrid(grid);
		// Each cell is printed followed by '|' and each row by a newline; the spare row and column
		// are not printed.
		Assert.True(Saw("WorldId|LevelId|Skin|\n1||a, \"b\"|\n2|3|plain|\n"));
	}

	[Fact]
	public void JsonReadsAndWritesObjectsFromStringsAndTextAssets()
	{
		GameInfoData info = JsonUtils.ParserDataFromJsonString<GameInfoData>(
			AdsTests.J("{'status':true,'data':{'gameName':'G','gameConfig':{'version':3,'forceUpdate':true}}}"));
		Assert.True(info.status);
		Assert.Equal("G", info.data.gameName);
		Assert.Equal(3, info.data.gameConfig.version);
		Assert.True(info.data.gameConfig.forceUpdate);

		// The exported text parses back to the same field values.
		string text = JsonUtils.ExportDataString(new AdConfig { timeChange = 4, displayType = "random" });
		Assert.Equal("random", JsonUtils.ParserDataFromJsonString<AdConfig>(text).displayType);
		// Registered under Data/config so the text-asset readers load it by path;
		// ParserContentDataToText returns the text unchanged.
		Engine.RegisterResource("Data/config", new TextAsset(text));
		Assert.Equal(4, JsonUtils.ParserDataFromTxtFile<AdConfig>("Data/config").timeChange);
		Assert.Equal(text, JsonUtils.ParserContentDataToText("Data/config"));
	}

	[Fact]
	public void MismatchedKeysGiveAnEmptyDictionaryAndAnEmptyQuery()
	{
		// Key and value counts must match; either mismatch gives an empty dictionary, which
		// GenerateURL turns into a bare '?'.
		Assert.Empty(HTTPData.CreateData(new[] { "a", "b" }, new[] { "1" }));
		Assert.Empty(HTTPData.CreateData(new[] { "a" }, new[] { "1", "2" }));
		Assert.Equal("?", HTTPData.GenerateURL(HTTPData.CreateData(new[] { "a" }, new string[0])));
		// Pairs keep their order and are joined with '&'.
		Assert.Equal("?a=1&b=2", HTTPData.GenerateURL(HTTPData.CreateData(new[] { "a", "b" }, new[] { "1", "2" })));
	}

	[Fact]
	public void PoolSpawnsAndDespawns()
	{
		Start("Loading");
		GameObject prefab = new GameObject("[Effect]Star");
		prefab.AddComponent<UISprite>();
		Engine.Prefab(prefab);
		// PoolUtils works through the SpawnPool on the object named Pools.
		new GameObject("Pools").AddComponent<SpawnPool>().prefabs.Add(prefab.transform);

		UISprite star = PoolUtils.Spawn<UISprite>("[Effect]Star", Vector3.one, Quaternion.identity);
		Assert.True(star.gameObject.activeSelf);
		Assert.Equal(Vector3.one, star.transform.position);
		// Despawn deactivates the spawned object rather than destroying it.
		PoolUtils.Despawn(star.transform);
		Assert.False(star.gameObject.activeSelf);
	}
}
