/*
 * Checks the game's three JSON paths without a fixture: Parser.JsonParser maps a SimpleJSON row
 * onto a table item's fields by their types, JsonUtil.ListParse splits separated strings into
 * lists, and ST.JSON converts between text and trees of dictionaries and lists. The server sends
 * every table value as a string, so the tests pin how those strings become ints, floats, lists and
 * vectors.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using Xunit;

// The game's JSON code: table rows as the server sends them, list decoding, and ST.JSON
public class JsonTests
{
	[Fact]
	public void Parser_turns_a_server_table_row_into_its_item()
	{
		// Every value is a string: ^ separates list items, "empty" yields an empty list, and a
		// bracketed single value becomes a one-item list.
		JSONNode row = JSON.Parse("{\"stage_id\":\"101\",\"zone_id\":\"1\",\"use_stamina\":\"5\",\"drop_id_list\":\"3^4^5\","
			+ "\"reward_id_list\":\"empty\",\"bonus_coin_volume\":\"1.5\",\"sound_prefab\":\"[7]\"}");

		var item = (static_stage_item)Singletone<Parser>.Instance.JsonParser(typeof(static_stage_item), row);

		Assert.Equal(101, item.stage_id);
		Assert.Equal(5, item.use_stamina);
		Assert.Equal(new List<int> { 3, 4, 5 }, item.drop_id_list);
		Assert.Empty(item.reward_id_list);
		Assert.Equal(1.5f, item.bonus_coin_volume);
		Assert.Equal(new List<int> { 7 }, item.sound_prefab);
	}

	// the server writes decimals with a point, whatever the device's language
	[Fact]
	public void Parser_reads_a_decimal_point_on_a_device_whose_culture_writes_a_comma()
	{
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// de-DE writes 1.5 as 1,5; the original culture comes back in finally so later tests on
		// the thread keep it.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try {
			var item = (static_stage_item)Singletone<Parser>.Instance.JsonParser(typeof(static_stage_item), JSON.Parse("{\"bonus_coin_volume\":\"1.5\"}"));

			Assert.Equal(1.5f, item.bonus_coin_volume);
		} finally {
			System.Globalization.CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void Parser_reads_vector_lists_as_x_y_z()
	{
		// ^ separates vectors and : separates x, y and z; gimmick_pos_list, absent from the row,
		// comes back empty rather than null.
		JSONNode row = JSON.Parse("{\"wave_id\":\"2\",\"monster_id_list\":\"11^12\",\"monster_pos_list\":\"1:2:0^-3:4:0\"}");

		var item = (static_wave_structure_datas_item)Singletone<Parser>.Instance.JsonParser(typeof(static_wave_structure_datas_item), row);

		Assert.Equal(new List<Vector3> { new Vector3(1, 2, 0), new Vector3(-3, 4, 0) }, item.monster_pos_list);
		Assert.Empty(item.gimmick_pos_list);
	}

	[Fact]
	public void JsonUtil_decodes_nested_and_float_lists_and_skips_bad_floats()
	{
		// In "a" the brackets wrap the value, ^ splits the outer list and : the inner ints; in
		// "bad" the x is no float, and only 1 is expected back, so the 3 after it is dropped too.
		JSONNode data = JSON.Parse("{\"a\":\"[1:2^3:4:5]\",\"f\":\"0.5^2\",\"bad\":\"1^x^3\"}");

		JsonUtil.ListParse(data, "a", out List<List<int>> nested);
		JsonUtil.ListParse(data, "f", out List<float> floats);
		JsonUtil.ListParse(data, "bad", out List<float> bad);

		Assert.Equal(new List<int> { 1, 2 }, nested[0]);
		Assert.Equal(new List<int> { 3, 4, 5 }, nested[1]);
		Assert.Equal(new List<float> { 0.5f, 2f }, floats);
		Assert.Equal(new List<float> { 1f }, bad);
	}

	[Fact]
	public void ST_JSON_reads_and_writes_nested_documents()
	{
		var doc = (Dictionary<string, object>)ST.JSON.ToObject("{\"name\":\"ball\",\"lv\":3,\"tags\":[\"a\",{\"b\":true}],\"none\":null}");

		Assert.Equal("ball", doc["name"]);
		// ST.JSON reads a whole number as a long, hence 3L.
		Assert.Equal(3L, doc["lv"]);
		var tags = (List<object>)doc["tags"];
		Assert.Equal(true, ((Dictionary<string, object>)tags[1])["b"]);
		Assert.Null(doc["none"]);
		// A round trip through ToString and ToObject keeps all four keys, the null one included.
		Assert.Equal(doc.Count, ((Dictionary<string, object>)ST.JSON.ToObject(ST.JSON.ToString(doc))).Count);
	}

	[Fact]
	public void ST_JSON_rejects_broken_text_with_its_exception()
	{
		// A missing colon and null input both throw ST.JSONException rather than another exception
		// type.
		Assert.Throws<ST.JSONException>(() => ST.JSON.ToObject("{\"a\" 1}"));
		Assert.Throws<ST.JSONException>(() => ST.JSON.ToObject(null));
	}
}
