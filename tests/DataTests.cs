// Data (job 21): CVSReader, JsonUtils, HTTPData and HTTPClientMain's GET/POST variants against the ad server
// stand-in, and PoolUtils over a SpawnPool named "Pools". Nothing in the game calls CVSReader, the JSON text
// assets, POST or the full-url variants, so these go through the game's classes directly.
using System;
using System.Collections.Generic;
using PathologicalGames;
using Torronor;
using UnityEngine;
using Xunit;

public class DataTests : Play, IDisposable
{
	public void Dispose() { AdsTests.StopServing(); }

	[Fact]
	public void CsvGridSplitsQuotedAndPlainFieldsKeepsEmptyOnesAndPrintsIt()
	{
		string[,] grid = CVSReader.SplitCsvGrid("WorldId,LevelId,Skin\n1,,\"a, \"\"b\"\"\"\n2,3,plain");
		Assert.Equal(4, grid.GetLength(0));
		Assert.Equal(4, grid.GetLength(1));
		Assert.Equal("", grid[1, 1]);
		Assert.Equal("a, \"b\"", grid[2, 1]);
		Assert.Equal("plain", grid[2, 2]);
		Assert.Equal(new[] { "", "x", "" }, CVSReader.SplitCsvLine(",x,\r"));

		CVSReader.DebugOutputGrid(grid);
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

		string text = JsonUtils.ExportDataString(new AdConfig { timeChange = 4, displayType = "random" });
		Assert.Equal(AdsTests.J("{'timeChange':4,'displayType':'random'}"), text);
		Engine.RegisterResource("Data/config", new TextAsset(text));
		Assert.Equal(4, JsonUtils.ParserDataFromTxtFile<AdConfig>("Data/config").timeChange);
		Assert.Equal(text, JsonUtils.ParserContentDataToText("Data/config"));
	}

	[Fact]
	public void MismatchedKeysGiveAnEmptyDictionaryAndAnEmptyQuery()
	{
		Assert.Empty(HTTPData.CreateData(new[] { "a", "b" }, new[] { "1" }));
		Assert.Empty(HTTPData.CreateData(new[] { "a" }, new[] { "1", "2" }));
		Assert.Equal("?", HTTPData.GenerateURL(HTTPData.CreateData(new[] { "a" }, new string[0])));
		Assert.Equal("?a=1&b=2", HTTPData.GenerateURL(HTTPData.CreateData(new[] { "a", "b" }, new[] { "1", "2" })));
	}

	[Fact]
	public void HttpClientGetAndPostVariantsReachTheServerWithTheirData()
	{
		AdsTests.Serve("getGameInfo", "{\"status\":true}");
		Start("Loading");
		Dictionary<string, string> data = HTTPData.CreateData(new[] { "type", "userId" }, new[] { "view", "p1" });
		List<string> answers = new List<string>();
		HTTPClientMain client = HTTPClientMain.Instance;
		client.GET("/getGameInfo/", r => answers.Add(r.json));
		client.GET("/addLogs/", data, r => answers.Add(r.json));
		client.GETFullUrl(Host.AdsUrl + "/getGameInfo/", r => answers.Add(r.json));
		client.GETFullUrl(Host.AdsUrl + "/addLogs/", HTTPData.CreateData(new[] { "via" }, new[] { "get" }), r => answers.Add(r.json));
		client.POST("/addLogs/", HTTPData.CreateData(new[] { "type" }, new[] { "post" }), r => answers.Add(r.json));
		client.POSTFullUrl(Host.AdsUrl + "/addLogs/?via=full", data, r => answers.Add(r.json));
		Do("wait 0.1");
		Assert.Equal(new[] { "{\"status\":true}", "", "{\"status\":true}", "", "", "" }, answers);
		Assert.True(Saw("addLogs type=view&userId=p1"));
		Assert.True(Saw("addLogs via=get"));
		Assert.True(Saw("addLogs type=post"));
		Assert.True(Saw("addLogs via=full&type=view&userId=p1"));
	}

	[Fact]
	public void PoolSpawnsReusesAndDespawnsAtOnceAndAfterADelay()
	{
		Start("Loading");
		GameObject prefab = new GameObject("[Effect]Star");
		prefab.AddComponent<UISprite>();
		Engine.Prefab(prefab);
		new GameObject("Pools").AddComponent<SpawnPool>().prefabs.Add(prefab.transform);

		UISprite star = PoolUtils.Spawn<UISprite>("[Effect]Star", Vector3.one, Quaternion.identity);
		Assert.True(star.gameObject.activeSelf);
		Assert.Equal(Vector3.one, star.transform.position);
		PoolUtils.Despawn(star.transform);
		Assert.False(star.gameObject.activeSelf);

		Transform again = PoolUtils.Spawn(prefab.transform, Vector3.zero, Quaternion.identity);
		Assert.Same(star.transform, again);
		Assert.NotSame(again, PoolUtils.Spawn("[Effect]Star", Vector3.zero, Quaternion.identity));
		PoolUtils.Despawn(again, 0.5f);
		Do("wait 0.3");
		Assert.True(again.gameObject.activeSelf);
		Do("wait 0.3");
		Assert.False(again.gameObject.activeSelf);
	}
}
