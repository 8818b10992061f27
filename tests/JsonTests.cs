/*
 * Checks the SimpleJSON parser and the History row text. It covers nested objects and arrays,
 * escapes, object text held inside a string value, missing keys and broken input, and the "@x@"
 * separator that joins several History rows.
 */
using System.Collections;
using SimpleJSON;
using Xunit;

public class JsonTests {

	[Fact]
	public void ParsesObjectsArraysAndObjectText() {
		JSONNode N = JSON.Parse("{\"result\":\"1\", \"n\": 12, \"data\":[{\"andar_card\":\"{\\\"3\\\":\\\"40\\\",\\\"1\\\":\\\"12\\\"}\"}, \"a\\u0041\\n\"]}");
		Assert.Equal("1", (string)N["result"]);
		Assert.Equal(12, int.Parse(N["n"]));
		Assert.Equal(2, N["data"].Count);
		Assert.Equal("aA\n", (string)N["data"][1]);
		JSONClass cards = (JSONClass)JSON.Parse(N["data"][0]["andar_card"]);
		Assert.Equal("40", (string)cards["3"]);
		// The parsed inner object writes its keys in the order they were read, with a space after
		// each comma, so the expected text is "3" then "1".
		Assert.Equal("{\"3\":\"40\", \"1\":\"12\"}", cards.ToString());
		Assert.True(N["missing"] == null);
		Assert.Null((string)N["missing"]);
		// An index past the end of the two-item array gives a node equal to null rather than
		// throwing.
		Assert.True(N["data"][5] == null);
		Assert.True(JSON.Parse("") == null);
		Assert.ThrowsAny<System.Exception>(() => JSON.Parse("{\"a\":}"));
	}

	[Fact]
	public void HistoryRowsAsText() {
		string row = new History(new ArrayList { 12, 40 }, new ArrayList { 7 }, new ArrayList { 5, 18, 44 }).toJsonString();
		Assert.Contains("\"AndarCards\":[12,40]", row);
		// Two copies of the same row joined by "@x@" must come back as two History objects, each
		// keeping its three last cards.
		ArrayList rows = History.toObjects(row + "@x@" + row);
		Assert.Equal(2, rows.Count);
		Assert.Equal(3, ((History)rows[1]).Last3Cards.Count);
		Assert.Empty(History.toObjects(null));
	}
}
