/*
 * Calls the game's core classes directly, without booting a scene: a login answer is pushed
 * through RecivePacket's callback, table rows and locale sheets are set by hand, and results are
 * read back from the singletons. The tests that touch user data or locale make a GameFixture with
 * the server off, which empties the singletons and gives a private data folder; the table test
 * makes none and sets its row on DataTableManager's current instance.
 */
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using UnityEngine;
using Xunit;

// The core classes every screen calls: the user data from the login answer, tables, locale and the wallet check
public class CoreTests
{
	/// <summary>
	/// CallerFilePath fills here with this source file's path when compiled, so the JSON is read
	/// from stubs/GameServer/data beside the tests folder, not from a fixture's copy.
	/// </summary>
	static string ServerData(string packet, [System.Runtime.CompilerServices.CallerFilePath] string here = "")
	{
		return File.ReadAllText(Path.Combine(Path.GetDirectoryName(here), "..", "stubs", "GameServer", "data", packet + ".json"));
	}

	static void Load_Locale(LOCALE_DATA type, int id, string text)
	{
		// A one-row sheet whose Korean, English and Japanese text are the same, so the result does
		// not depend on the chosen language.
		var sheet = new locale_data_sheet { Type = type, IsIntId = true };
		sheet.List.Add(new locale_data_Item(true, JSON.Parse("{\"id\":\"" + id + "\",\"kor_locale\":\"" + text + "\",\"eng_locale\":\"" + text + "\",\"jpn_locale\":\"" + text + "\"}")));
		Singletone<LocaleDataManager>.Instance.Set_LocaleTable(sheet);
	}

	// the answer goes through RecivePacket's dispatch as TestServer hands it on
	static void Receive(string packetName, string answer, System.Action<object[]> callBack)
	{
		// packet_info carries the packet name, the raw answer text and the callback; handing it to
		// Server_CallBack runs the dispatch without any HTTP request.
		var info = new packet_info { packetinfo = new QPacket(packetName, PACKET_TYPE.POST), recive_data = answer, recive = callBack };
		SingletoneMonobehaviour<RecivePacket>.Instance.Server_CallBack(info);
	}

	[Fact]
	public void Login_answer_fills_the_user_data()
	{
		using var game = new GameFixture(false);
		getLoginPage login = null;
		Receive("getLoginPage", ServerData("getLoginPage"), obj => login = obj[0] as getLoginPage);

		// The callback's first argument was cast to getLoginPage; if that cast gave null, reading
		// userbase here throws.
		Singletone<UserDataManager>.Instance.Set_User_Data(login.userbase);

		// The expected values come from the same file parsed again, so the test holds for
		// whichever user the data set holds.
		JSONNode user = JSON.Parse(ServerData("getLoginPage"));
		Assert.Equal(user["coin"].AsInt, UserDataManager.Coin.Value);
		Assert.Equal(user["golden_ball"].AsInt, UserDataManager.GoldenBall.Value);
		Assert.Equal(user["nick_name"].Value, UserDataManager.Name.Value);
		Assert.Equal(user["tbl_user_ball"].Count, UserDataManager.MonsterInfos.List.Count);
		MonsterInfo first = UserDataManager.MonsterInfos.GetData(ulong.Parse(user["tbl_user_ball"][0]["ball_key"].Value));
		Assert.Equal(user["tbl_user_ball"][0]["level"].AsInt, first.level.Value);
		Assert.Equal(user["tbl_user_ball_deck"].Count, UserDataManager.PartyData.List.Count);
	}

	[Fact]
	public void DataTable_rows_are_found_by_id()
	{
		// One parsed row under the table name static_stage; GetData(9901) then finds it by
		// stage_id, and the string "7" comes back as the int 7.
		Singletone<DataTableManager>.Instance.Set_DataTable("static_stage", JSON.Parse("{\"stage_id\":\"9901\",\"zone_id\":\"99\",\"difficulty_id\":\"1\",\"use_stamina\":\"7\"}"));

		static_stage_item stage = Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData(9901);

		Assert.Equal(7, stage.use_stamina);
		Assert.Equal(99, stage.zone_id);
	}

	[Fact]
	public void Locale_answers_in_the_chosen_language_and_empty_for_a_missing_id()
	{
		using var game = new GameFixture(false);
		var sheet = new locale_data_sheet { Type = LOCALE_DATA.dial_locale, IsIntId = true };
		sheet.List.Add(new locale_data_Item(true, JSON.Parse("{\"id\":\"99001\",\"kor_locale\":\"ko\",\"eng_locale\":\"en\",\"jpn_locale\":\"ja\"}")));
		Singletone<LocaleDataManager>.Instance.Set_LocaleTable(sheet);

		// the language chosen before any sheet was loaded holds (none of the three: Japanese)
		Assert.Equal("ja", Util.Dial_Locale(99001));
		// An id with no row gives string.Empty, not null or an exception.
		Assert.Equal(string.Empty, Util.Dial_Locale(99002));
		// Init switches the language for the sheet already loaded, so the same id 99001 now
		// answers "en".
		Singletone<LocaleDataManager>.Instance.Init(SystemLanguage.English);
		Assert.Equal("en", Util.Dial_Locale(99001));
	}

	[Fact]
	public void Cost_check_refuses_a_cost_above_the_wallet()
	{
		using var game = new GameFixture(false);
		// The message row, with its {0} format slot, and the cost type's name row are both set
		// before any check runs.
		Load_Locale(LOCALE_DATA.dial_locale, (int)LOCALE_INDEX.lick_msg, "not enough {0}");
		Load_Locale(LOCALE_DATA.cost_type_locale, (int)COST_TYPE.COIN, "coins");
		UserDataManager.Coin.Value = 100;

		// A wallet of 100 covers a cost of exactly 100 and refuses 101, so equality passes.
		Assert.True(Util.Cost_Check(COST_TYPE.COIN, 100));
		Assert.False(Util.Cost_Check(COST_TYPE.COIN, 101));
	}
}
