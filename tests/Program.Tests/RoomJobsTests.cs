/*
 * Exercises the room, chat, GPS, club and replay screens of the client against a scripted server.
 * Game.InHall starts the game already in the hall with the rooms.json replies loaded, and Device
 * clicks and types at object paths. Each test checks both what the client sent, which
 * game.Received returns for a MsgEnum and Json parses, and what the screen dump shows. Pushed
 * messages act for the server or for other players, such as a room being joined or a dissolve
 * vote; single quotes in them are turned into double quotes to make JSON. Steps within a test
 * depend on order, because each window is reached from the one before.
 */
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>Create and join rooms, gold/ingot rooms, leave/dissolve, in-room chat, player card, GPS, club, replay.</summary>
    public class RoomJobsTests
    {
        /// <summary>
        /// Path prefixes of the hall, the room-number pad and the create-room window.
        /// </summary>
        const string Hall = "GameManager/Windows/HallUI(Clone)/", Join = "GameManager/Windows/JoinUI(Clone)/", Create = "GameManager/Windows/CreateUI(Clone)/";

        static JSONObject Json(string message) => new JSONObject(message);

        /// <summary>the hall's scripts with one act's reply replaced</summary>
        static void Reply(Game game, string act, string reply)
        {
            // The base script is rebuilt from login.json and rooms.json on every call. A second
            // Reply therefore replaces the first change rather than adding to it, and the whole
            // script is loaded into the server again.
            var script = new JSONObject(Game.Scripts("login.json", "rooms.json"));
            script.SetField(act, new JSONObject(reply));
            game.Server.Load(script.ToString());
        }

        static void JoinNumber(string digits)
        {
            // Each character clicks its key on the pad, and '<' clicks "del". "129<" enters 1, 2
            // and 9, then deletes the 9, leaving 12.
            foreach (char c in digits) Device.Click(Join + "numgrid/" + (c == '<' ? "del" : c.ToString()));
        }

        [Fact]
        public void CreatedPdkRoomIsJoinedAndShowsItsNumberAndRounds()
        {
            using var game = Game.InHall("rooms.json");
            Device.Click(Hall + "games/normal");
            Device.Click(Hall + "normal/create");
            const string pdk = Create + "gamegrid/createpdk/grid/";
            Device.Click(pdk + "jushu/bg/12");
            Device.Click(pdk + "fangka/bg/each");
            Assert.True(Game.Shows("\"消耗 × 1\""), Device.Screen()); // 3 diamonds × 12/8 rounds, shared by 3
            Device.Click(Create + "button");
            var sent = Json(game.Received(MsgEnum.CreateRoom));
            // The chosen 12 rounds and each-pay come through as maxRound 12 and isEachGive 1;
            // gameType 5 is the game picked in the grid.
            Assert.Equal((5, 12, 1), (sent.GetInt("gameType"), sent.GetInt("maxRound"), sent.GetInt("isEachGive")));
            Assert.True(Game.Shows("房号：123456"), Device.Screen());
            Assert.Contains("局数：0/12", Device.Screen());
            // After the create reply, the client also sends JoinRoom with the room number from
            // that reply.
            Assert.Equal(123456, Json(game.Received(MsgEnum.JoinRoom)).GetInt("roomNum"));
        }

        [Fact]
        public void SixDigitsJoinTheRoomOfTheRepliedGame()
        {
            using var game = Game.InHall("rooms.json");
            Device.Click(Hall + "games/normal");
            Device.Click(Hall + "normal/join");
            JoinNumber("129<");
            // After "129<" the pad shows 2 but no longer 9.
            Assert.Contains("\"2\"", Device.Screen());
            Assert.DoesNotContain("\"9\"", Device.Screen());
            // Four more digits make six, which sends JoinRoom; here roomNum is read back as a
            // string.
            JoinNumber("3456");
            Assert.Equal("123456", Json(game.Received(MsgEnum.JoinRoom)).GetString("roomNum"));
            Assert.True(Game.Shows("PDKGameUI(Clone)/fangjian/fanghao \"房号：123456\""), Device.Screen());
            // a DZ room pushed opens the DZ window instead
            game.Server.Push("{\"act\":\"JoinRoom\",\"msg\":{\"code\":1,\"gameType\":6,\"roomNum\":234567,\"roomType\":1,\"maxRound\":8,\"nowRound\":1,\"difen\":2,\"players\":[{\"uid\":10001,\"nickName\":\"小明\",\"headUrl\":\"1\",\"seatNum\":0}]}}");
            Assert.True(Game.Shows("DZGameUI(Clone)/Menue/GameObject/bgDown/roomnum/roomNum \"房号:234567\""), Device.Screen());
            // The PDK window is gone from the screen, so the DZ window took its place rather than
            // opening over it.
            Assert.DoesNotContain("PDKGameUI", Device.Screen());
        }

        [Fact]
        public void UnknownRoomNumberSaysSoAndEmptiesThePad()
        {
            using var game = Game.InHall("rooms.json");
            // Only this test's JoinRoom reply is refused with code 0; the other acts keep their
            // replies.
            Reply(game, "JoinRoom", "{\"act\":\"JoinRoom\",\"msg\":{\"code\":0}}");
            Device.Click(Hall + "games/normal");
            Device.Click(Hall + "normal/join");
            JoinNumber("999999");
            Assert.True(Game.Shows("房间号不存在"), Device.Screen());
            // After the refusal the pad holds no digits, and the hall window stays open.
            Assert.DoesNotContain("\"9\"", Device.Screen());
            Assert.Contains("window GameManager/Windows/HallUI(Clone)", Device.Screen());
        }

        [Fact]
        public void GoldAndIngotRoomListsJoinTheChosenRoom()
        {
            using var game = Game.InHall("rooms.json");
            Device.Click(Hall + "games/pdk");
            Device.Click("GameManager/Windows/PDKScenarioSelectionUI(Clone)/scene/gold");
            const string pdk = "GameManager/Windows/PDKGoldRoomJoinUI(Clone)/grid/";
            Assert.True(Game.Shows("grid/item(Clone)/title \"中级场\""), Device.Screen());
            Assert.Contains("grid/item/use \"入场金额：1000\"", Device.Screen());
            Device.Click(pdk + "item(Clone)");
            var sent = Json(game.Received(MsgEnum.PDKJoinGoldRoom));
            // The message carries roomType 0 and difen 500, the values of the clicked list entry.
            Assert.Equal((0, 500), (sent.GetInt("roomType"), sent.GetInt("difen")));
            Assert.True(Game.Shows("PDKGameUI(Clone)/fangjian/moshi \"金币场\""), Device.Screen());
            Assert.Contains("底分：500", Device.Screen());

            // Returns to the hall directly, so the next game's selection starts from the hall's
            // game buttons.
            WindowsManager.ToHall();
            Device.Click(Hall + "games/nn");
            Device.Click("GameManager/Windows/NNScenarioSelectionUI(Clone)/intog");
            Assert.True(Game.Shows("grid/item/title \"高级场\""), Device.Screen());
            Device.Click("GameManager/Windows/NNGoldRoomJoinUI(Clone)/grid/item");
            sent = Json(game.Received(MsgEnum.NNIngotRoomJoin));
            // The NN ingot room is joined with roomType 2 and difen 2000.
            Assert.Equal((2, 2000), (sent.GetInt("roomType"), sent.GetInt("difen")));
            Assert.True(Game.Shows("window GameManager/Windows/NNGameUI(Clone)"), Device.Screen());
        }

        [Fact]
        public void DZIngotRoomsAndTheMatchFromTheFreeGoldWindow()
        {
            using var game = Game.InHall("rooms.json");
            Device.Click(Hall + "games/freegold");
            Device.Click("GameManager/Windows/FreeGoldUI(Clone)/redchip");
            const string dz = "GameManager/Windows/DZScenarioSelectionUI(Clone)/scene/";
            Device.Click(dz + "intog");
            Assert.True(Game.Shows("item(Clone)/title \"大师场\""), Device.Screen());
            Device.Click("GameManager/Windows/DZGoldRoomJoinUI(Clone)/grid/item(Clone)");
            var sent = Json(game.Received(MsgEnum.DZJoinIntogRoom));
            // containLai 0 is sent along with the DZ ingot room's type and base score.
            Assert.Equal((2, 10000, 0), (sent.GetInt("roomType"), sent.GetInt("difen"), sent.GetInt("containLai")));
            Assert.True(Game.Shows("fangjian/moshi \"元宝场\""), Device.Screen());

            WindowsManager.ToHall();
            Device.Click(Hall + "games/freegold");
            Device.Click("GameManager/Windows/FreeGoldUI(Clone)/redchip");
            Device.Click(dz + "match");
            Assert.True(Game.Shows("match2/Image1/Text1 \"准入：10000元宝\""), Device.Screen());
            Device.Click("GameManager/Windows/DZSceneUI(Clone)/match1/button");
            // The match entry's button only gives a coming-soon text; no join message is checked.
            Assert.True(Game.Shows("敬请期待"), Device.Screen());
        }

        /// <summary>
        /// Confirm button of the shared pop-up, used by the dissolve, leave and kick prompts.
        /// </summary>
        const string Sure = "GameManager/CommonUI(Clone)/popUP/button/sure";

        [Fact]
        public void LeavingAGameInProgressAsksToDissolveAndTheVoteEndsInTheTotalResult()
        {
            using var game = Game.InHall("rooms.json");
            // nowRound 2 and nowState 1 describe a game in progress, which is why leaving asks to
            // apply for a dissolve.
            game.Server.Push("{'act':'JoinRoom','msg':{'code':1,'gameType':5,'roomNum':123456,'roomType':1,'maxRound':8,'nowRound':2,'nowState':1,'difen':1,'players':[{'uid':10001,'nickName':'小明','headUrl':'1','seatNum':0,'isHouseOwner':1},{'uid':10002,'nickName':'小红','headUrl':'2','seatNum':1}]}}".Replace('\'', '"'));
            Assert.True(Game.Shows("局数：2/8"), Device.Screen());
            Device.Click("GameManager/Windows/PDKGameUI(Clone)/button/leave");
            Assert.True(Game.Shows("是否申请离开房间"), Device.Screen());
            Device.Click(Sure);
            // Confirming the prompt sends the dissolve application with apply 1.
            Assert.Equal(1, Json(game.Received(MsgEnum.ApplyDissolveRoom)).GetInt("apply"));
            Assert.True(Game.Shows("ApplyDissolveUI(Clone)/jiesan/name \"小明\""), Device.Screen());
            // another player applies; I have not voted yet, so I may agree
            game.Server.Received.Clear();
            game.Server.Push("{'act':'ApplyDissolveRoom','msg':{'gameType':5,'leftTime':50,'allTime':60,'infos':[{'uid':10002,'nickName':'小红','headUrl':'2','applyDissolve':2},{'uid':10001,'nickName':'小明','headUrl':'1','applyDissolve':-1}]}}".Replace('\'', '"'));
            Assert.True(Game.Shows("jiesan/name \"小红\""), Device.Screen());
            Device.Click("GameManager/Windows/ApplyDissolveUI(Clone)/jiesan/Choose/agree");
            Assert.Equal(1, Json(game.Received(MsgEnum.ApplyDissolveRoom)).GetInt("apply"));
            // The total result closes the vote: its window names the owner, and the vote window is
            // then awaited until it has left the screen.
            game.Server.Push("{'act':'PDKAllResult','msg':{'difen':1,'bombCount':3,'maxRound':8,'roomNum':123456,'players':[{'uid':10001,'nickName':'小明','headUrl':'1','isHouseOwner':1,'allScore':12},{'uid':10002,'nickName':'小红','headUrl':'2','allScore':-12}]}}".Replace('\'', '"'));
            Assert.True(Game.Shows("PDKAllResultUI(Clone)/fangzhutext \"小明\""), Device.Screen());
            Assert.True(Game.Until(() => !Device.Screen().Contains("ApplyDissolveUI")), Device.Screen());

            // a room not yet started is left at once
            game.Server.Push("{'act':'JoinRoom','msg':{'code':1,'gameType':6,'roomNum':234567,'roomType':1,'maxRound':8,'nowState':0,'players':[{'uid':10001,'nickName':'小明','headUrl':'1','seatNum':0}]}}".Replace('\'', '"'));
            Assert.True(Game.Shows("房号:234567"), Device.Screen());
            Device.Click("GameManager/Windows/DZGameUI(Clone)/Menue/inviteandjiesan/tuichufangjian");
            Assert.Equal(234567, Json(game.Received(MsgEnum.LeaveRoom)).GetInt("roomNum"));
            Assert.True(Game.Shows("您已离开房间"), Device.Screen());
            Assert.Contains("window GameManager/Windows/HallUI(Clone)", Device.Screen());
        }

        [Fact]
        public void NiuNiuDissolvesByItsOwnVoteOnlyOnceStarted()
        {
            using var game = Game.InHall("rooms.json");
            // One room template: STATE is replaced with 0 or 1 before the quotes are swapped. NN
            // uses the field "state", where other games above use "nowState".
            const string room = "{'act':'JoinRoom','msg':{'code':1,'gameType':2,'roomNum':222333,'roomType':1,'maxRound':10,'nowRound':3,'state':STATE,'players':[{'uid':10001,'nickName':'小明','headUrl':'1','seatNum':0,'handCards':[]}]}}";
            game.Server.Push(room.Replace("STATE", "0").Replace('\'', '"'));
            Assert.True(Game.Shows("NNGameUI(Clone)/jushu \"局数：3\""), Device.Screen());
            Device.Click("GameManager/Windows/NNGameUI(Clone)/dissolve");
            Assert.True(Game.Shows("房间尚未开始，不能申请解散"), Device.Screen());
            // Within 0.5 nothing is sent, so a room that hasn't started refuses the dissolve on
            // the client side.
            Assert.Null(game.Received(MsgEnum.NNApplyDissolveRoom, 0.5f));

            game.Server.Push(room.Replace("STATE", "1").Replace('\'', '"'));
            // Waits until the pushed state has reached RoomInfo.status, so the next click sees a
            // started room.
            Assert.True(Game.Until(() => RoomInfo.status == 1), Device.Screen());
            Device.Click("GameManager/Windows/NNGameUI(Clone)/dissolve");
            Device.Click(Sure);
            // Once the room has started, the click asks for confirmation and then sends
            // NNApplyDissolveRoom with apply 1.
            Assert.Equal(1, Json(game.Received(MsgEnum.NNApplyDissolveRoom)).GetInt("apply"));
            Assert.True(Game.Shows("申请解散房间，正在等待其它玩家选择"), Device.Screen());
            Assert.Contains("grid/item(Clone)/nickName \"小红\"", Device.Screen());
            // The dissolve result comes first, then the total result; the dissolve window's
            // allResult button opens the total.
            game.Server.Push("{\"act\":\"NNApplyDissolveRoomResult\",\"msg\":{\"dissolve\":1}}");
            game.Server.Push("{'act':'NNAllResultUI','msg':{'roomNum':222333,'nowRound':3,'maxRound':10,'players':[{'uid':10001,'nickname':'小明','allScore':30},{'uid':10002,'nickname':'小红','allScore':-30}]}}".Replace('\'', '"'));
            Assert.True(Game.Shows("房间已被解散，可以查看结算信息"), Device.Screen());
            Device.Click("GameManager/Windows/ApplyDissolveRoomUI(Clone)/allResult");
            Assert.True(Game.Shows("NNAllResultUI(Clone)/jushu \"局数：3/10\""), Device.Screen());
            // The losing player's total appears as -30 in the result window.
            Assert.Contains("score \"-30\"", Device.Screen());
        }

        [Fact]
        public void ChatBubblesPlayerCardFacesAndGpsDistancesInADZRoom()
        {
            using var game = Game.InHall("rooms.json");
            game.Server.Push("{'act':'JoinRoom','msg':{'code':1,'gameType':6,'roomNum':234567,'roomType':1,'maxRound':8,'nowState':0,'players':[{'uid':10001,'nickName':'小明','headUrl':'1','seatNum':0},{'uid':10002,'nickName':'小红','headUrl':'2','seatNum':1},{'uid':10003,'nickName':'小刚','headUrl':'3','seatNum':2}]}}".Replace('\'', '"'));
            const string dz = "GameManager/Windows/DZGameUI(Clone)/";
            Assert.True(Game.Shows("房号:234567"), Device.Screen());
            Device.Click(dz + "top/Image/chat");
            Device.Click("GameManager/Windows/ChatUI(Clone)/target/grid/item1");
            // Chat entry item1 sends its phrase with the "speak@:" prefix.
            Assert.Equal("speak@:不要走，决战到天亮", Json(game.Received(MsgEnum.SendSpeakAndFace)).GetString("content"));
            Assert.True(Game.Shows("Players/player0/speak/text \"一起来玩吧\""), Device.Screen()); // the server's echo of my speech
            game.Server.Push("{'act':'SendSpeakAndFace','msg':{'uid':10002,'nickName':'小红','content':'speak@:快点吧'}}".Replace('\'', '"'));
            // A pushed speech from uid 10002 shows in the player1 bubble with its prefix removed.
            Assert.True(Game.Shows("Players/player1/speak/text \"快点吧\""), Device.Screen());

            // the player card of 小红, and a face thrown at her; a second one within ten seconds waits
            game.Server.Received.Clear();
            Device.Click(dz + "Players/player1/head");
            // Clicking a head asks for that player's info by uid, and the card shows the IP and ID
            // from the reply.
            Assert.Equal(10002, Json(game.Received(MsgEnum.GetOtherInfo)).GetInt("uid"));
            Assert.True(Game.Shows("PlayerSpeakUI(Clone)/Image/ip \"IP：10.0.0.2\""), Device.Screen());
            Assert.Contains("Image/id \"ID：10002\"", Device.Screen());
            Device.Click("GameManager/Windows/PlayerSpeakUI(Clone)/Image1/grid/bg");
            var face = Json(game.Received(MsgEnum.SendSpeakAndFace));
            // A face goes out as "face@:" plus its name, with tUID set to the target.
            Assert.Equal(("face@:pijiu", 10002), (face.GetString("content"), face.GetInt("tUID")));
            Device.Click(dz + "Players/player1/head");
            Assert.True(Game.Shows("PlayerSpeakUI(Clone)/Image/ip"), Device.Screen());
            Device.Click("GameManager/Windows/PlayerSpeakUI(Clone)/Image1/grid/bg1");
            // The second face, thrown soon after the first, is held back with a countdown text
            // instead.
            Assert.True(Game.Shows("秒后可再次发送"), Device.Screen());

            // distances between the seats, from the coordinates the server sent (小刚 is seated third of four by the window)
            Device.Click(dz + "top/Image/gps");
            Assert.True(Game.Shows("GpsUI(Clone)/yier"), Device.Screen());
            // The expected text is the distance in metres, cut to an int, divided by 1000f and
            // followed by the unit.
            string Km(float x1, float y1, float x2, float y2) => ((int)CoreGPS.GetDistance(new Degree(x1, y1), new Degree(x2, y2)) / 1000f) + "公里";
            string screen = Device.Screen();
            Assert.Contains("yier \"" + Km(39.909f, 116.397f, 31.230f, 121.473f) + "\"", screen);
            Assert.Contains("yisi \"" + Km(39.909f, 116.397f, 23.129f, 113.264f) + "\"", screen);
            Assert.Contains("ersi \"" + Km(31.230f, 121.473f, 23.129f, 113.264f) + "\"", screen);
            // A check that doesn't depend on Km: the first pair's distance text starts with 1069.
            Assert.Contains("yier \"1069.", screen);
        }

        [Fact]
        public void MahjongShowsTheSpeakersBubbleOnHisSeat()
        {
            using var game = Game.InHall("rooms.json");
            game.Server.Push("{'act':'JoinRoom','msg':{'code':1,'gameType':8,'roomNum':345678,'roomType':1,'maxRound':8,'nowState':0,'players':[{'uid':10001,'nickName':'小明','headUrl':'1','seatNum':0},{'uid':10002,'nickName':'小红','headUrl':'2','seatNum':1}]}}".Replace('\'', '"'));
            Assert.True(Game.Shows("房号:345678"), Device.Screen());
            Device.Click("GameManager/Windows/mjgameui(Clone)/top/chat");
            Device.Click("GameManager/Windows/ChatUI(Clone)/target/grid/item0");
            // Chat from the mahjong window carries gameType 8.
            Assert.Equal(8, Json(game.Received(MsgEnum.SendSpeakAndFace)).GetInt("gameType"));
            game.Server.Push("{'act':'SendSpeakAndFace','msg':{'uid':10002,'nickName':'小红','content':'speak@:快点吧'}}".Replace('\'', '"'));
            // The mahjong window's seat path uses a lower-case "players".
            Assert.True(Game.Shows("players/player1/speak/text \"快点吧\""), Device.Screen());
        }

        const string ClubJoin = "GameManager/Windows/ClubCreateOrJoinUI(Clone)/";

        [Fact]
        public void ClubIsAppliedForByNameAndJoinedByNumber()
        {
            using var game = Game.InHall("rooms.json");
            Device.Click(Hall + "games/club");
            Device.Click(ClubJoin + "notice/GameObject/create");
            Device.Click(ClubJoin + "create/GameObject/sure");
            Assert.True(Game.Shows("请输入亲友圈名称"), Device.Screen());
            // Confirming with an empty name only shows the prompt; within 0.5 no create message is
            // sent.
            Assert.Null(game.Received(MsgEnum.ClubApplyCreate, 0.5f));
            Device.Type(ClubJoin + "create/bg/nickname/InputField", "快乐亲友圈");
            Device.Type(ClubJoin + "create/bg/content/InputField", "每晚八点开局");
            Device.Click(ClubJoin + "create/GameObject/sure");
            var sent = Json(game.Received(MsgEnum.ClubApplyCreate));
            // Both typed fields go out, as clubName and remark.
            Assert.Equal(("快乐亲友圈", "每晚八点开局"), (sent.GetString("clubName"), sent.GetString("remark")));
            Assert.True(Game.Shows("申请成功  请联系客户通过"), Device.Screen());
            Device.Click("GameManager/CommonUI(Clone)/popUP/button/quxiao");
            Device.Click(ClubJoin + "create/bg/close");
            // Cancelling the pop-up and closing the create panel closes the whole window, which is
            // awaited before the join path starts.
            Assert.True(Game.Until(() => !Device.Screen().Contains("ClubCreateOrJoinUI")), Device.Screen());

            Device.Click(Hall + "games/club");
            Device.Click(ClubJoin + "notice/GameObject/join");
            // "88<88001" enters 8 and 8, deletes one, then 8, 8, 0, 0, 1, leaving 888001. The
            // sixth digit fetches that club.
            foreach (char c in "88<88001") Device.Click(ClubJoin + "join/num/numgrid/" + (c == '<' ? "del" : c.ToString()));
            Assert.True(Game.Shows("join/item/grid/count \"12/500\""), Device.Screen());
            Assert.Equal(888001, Json(game.Received(MsgEnum.ClubGetByClubidAndUID)).GetInt("clubid"));
            Assert.Contains("join/item/grid/leader \"老王\"", Device.Screen());
            Device.Click(ClubJoin + "join/item/apply");
            // Applying sends the same club id that the lookup used.
            Assert.Equal(888001, Json(game.Received(MsgEnum.ClubApplyJoin)).GetInt("clubid"));
        }

        const string Club = "GameManager/Windows/ClubUI(Clone)/";

        /// <summary>
        /// Waits for the club's entry in the hall list, clicks it, then waits for the club window's
        /// remark text, so callers start with the club window loaded.
        /// </summary>
        static void OpenClub()
        {
            Assert.True(Game.Shows("club/grid/Child0(Clone)/name \"周末牌局\""), Device.Screen());
            Device.Click(Hall + "club/grid/Child0");
            Assert.True(Game.Shows("bg/top/Image1/Text \"每晚八点开局\""), Device.Screen());
        }

        [Fact]
        public void MyClubShowsItsInfoAndJoinRequestsAreAgreedOrRefused()
        {
            using var game = Game.InHall("rooms.json");
            OpenClub();
            // Opening the club asks for its info by club id.
            Assert.Equal(888001, Json(game.Received(MsgEnum.ClubGetSelfClubInfo)).GetInt("clubid"));
            Assert.Contains("InputField [input] \"快乐亲友圈\"", Device.Screen());
            // the home tab's mark of new requests is up once the list has come
            Assert.True(Game.Until(() => ClubController.UI.hometg.transform.Find("new").gameObject.activeSelf), Device.Screen());
            // The home tab, then the request list, shows the pending requests and the member
            // count.
            Device.Click(Club + "bg/button/grid/home");
            Device.Click(Club + "home/zuo/share/applylist");
            Assert.True(Game.Shows("item(Clone)/name \"阿珍\""), Device.Screen());
            Assert.Contains("home/zuo/grid/member \"成员：3/500\"", Device.Screen());
            Device.Click(Club + "home/joinlist/scroll/grid/item(Clone)/button/agree");
            var check = Json(game.Received(MsgEnum.ClubCheckJoin));
            // Agree on the first row sends joinid 1 with state 1.
            Assert.Equal((1, 1), (check.GetInt("joinid"), check.GetInt("state")));
            // Once the first request's row goes, the same item(Clone) path reaches the second
            // request.
            Assert.True(Game.Until(() => !Device.Screen().Contains("阿强")), Device.Screen());
            game.Server.Received.Clear();
            Device.Click(Club + "home/joinlist/scroll/grid/item(Clone)/button/disagree");
            check = Json(game.Received(MsgEnum.ClubCheckJoin));
            // Refusing sends state -1 for joinid 2; the row is then awaited after the server's
            // ClubCheckJoin push.
            Assert.Equal((2, -1), (check.GetInt("joinid"), check.GetInt("state")));
            game.Server.Push("{\"act\":\"ClubCheckJoin\",\"msg\":{\"joinid\":2,\"state\":-1}}");
            Assert.True(Game.Until(() => !Device.Screen().Contains("阿珍")), Device.Screen());
        }

        [Fact]
        public void ClubMembersArePromotedLimitedKickedAndIQuit()
        {
            using var game = Game.InHall("rooms.json");
            OpenClub();
            Device.Click(Club + "bg/button/grid/member");
            const string m = Club + "member/Image/";
            Assert.True(Game.Shows("grid/head/name \"小刚\""), Device.Screen());
            // my own row (主席) has no set button, so the first one is 小红's
            Device.Click(m + "scroll/playergrid/item(Clone)/grid/set");
            Device.Click(m + "operation/fu");
            var pos = Json(game.Received(MsgEnum.ClubSetPos));
            // Promotion goes out as ClubSetPos with targetuid 10002 and pos 2, and the row then
            // shows the new position.
            Assert.Equal((10002, 2), (pos.GetInt("targetuid"), pos.GetInt("pos")));
            Assert.True(Game.Shows("position \"副主席\""), Device.Screen());
            Device.Click(m + "scroll/playergrid/item(Clone)/grid/set");
            Device.Click(m + "operation/limitPlay");
            // Each action reopens the set menu of the same row, as the menu closes after use;
            // limiting sends limitPlay 1.
            Assert.Equal(1, Json(game.Received(MsgEnum.ClubLimitPlay)).GetInt("limitPlay"));
            Device.Click(m + "scroll/playergrid/item(Clone)/grid/set");
            Device.Click(m + "operation/remove");
            Assert.True(Game.Shows("是否要踢成员：\\n小红"), Device.Screen());
            Device.Click(Sure);
            // Kicking is sent as ClubQuit with the member as target, and the row is awaited until
            // the name leaves the screen.
            Assert.Equal(10002, Json(game.Received(MsgEnum.ClubQuit)).GetInt("targetuid"));
            Assert.True(Game.Until(() => !Device.Screen().Contains("小红")), Device.Screen());
            // I leave (or am removed): the club window closes and the hall drops the club
            game.Server.Push("{\"act\":\"ClubQuit\",\"msg\":{\"targetuid\":10001,\"clubid\":888001}}");
            Assert.True(Game.Until(() => !Device.Screen().Contains("快乐亲友圈")), Device.Screen());
            Assert.Contains("周末牌局", Device.Screen());
        }

        [Fact]
        public void ClubRoomsAreJoinedAndClosed()
        {
            using var game = Game.InHall("rooms.json");
            OpenClub();
            const string r = Club + "room/";
            Assert.True(Game.Shows("infogrid/paytype \"平摊支付\""), Device.Screen());
            // The room tab shows its pay type and a total of two rooms.
            Assert.Contains("room/zuo/roomcount \"房间总数：2间\"", Device.Screen());
            // the shared-pay room needs a room card of the player (none here)
            Device.Click(r + "zuo/eachgive");
            Assert.True(Game.Until(() => !Device.Screen().Contains("亲友圈支付")), Device.Screen());
            Device.Click(r + "scroll/playergrid/item(Clone)/grid/seat/Child0");
            // A seat in the each-pay room gives the not-enough-room-cards text; the close button
            // then sends ClubCloseRoom for room 400002.
            Assert.True(Game.Shows("您的房卡不足，请充值！"), Device.Screen());
            Device.Click(r + "scroll/playergrid/item(Clone)/close");
            Assert.Equal(400002, Json(game.Received(MsgEnum.ClubCloseRoom)).GetInt("roomNum"));
            Device.Click(r + "zuo/clubgive");
            Assert.True(Game.Shows("infogrid/paytype \"亲友圈支付\""), Device.Screen());
            Device.Click(r + "scroll/playergrid/item(Clone)/grid/seat/Child0");
            // In the club-pay list, a seat sends ClubJoinRoom and then JoinRoom for room 400001
            // with gameType 5, which opens the PDK window.
            Assert.Equal(400001, Json(game.Received(MsgEnum.ClubJoinRoom)).GetInt("roomNum"));
            var join = Json(game.Received(MsgEnum.JoinRoom));
            Assert.Equal((400001, 5), (join.GetInt("roomNum"), join.GetInt("gameType")));
            Assert.True(Game.Shows("window GameManager/Windows/PDKGameUI(Clone)"), Device.Screen());
        }

        [Fact]
        public void AutoRoomRuleSetsAreShownSavedAndKept()
        {
            using var game = Game.InHall("rooms.json");
            OpenClub();
            // Path prefix of the auto-room rule sets inside the club window's "more" panel.
            const string z = Club + "more/zidong/";
            Assert.True(Game.Shows("room/zuo/roomcount"), Device.Screen());
            Device.Click(Club + "room/zuo/zidongset");
            Assert.True(Game.Shows("fangan/Text \"方案1（开启中）\""), Device.Screen());
            // The first set, which is on, opens with the DZ options 16 rounds and laizi selected.
            Assert.Contains("content/dz/grid/jushu/grid/16 [on]", Device.Screen());
            Assert.Contains("content/dz/grid/wanfa/grid/laizi [on]", Device.Screen());
            // fangan1 is the second slot: its label reads 方案2, and saving sends index 1.
            Device.Click(z + "fangangrid/fangan1");
            Device.Click(z + "content/game/grid/mj");
            Device.Click(z + "content/mj/jushu/grid/12");
            Device.Click(z + "content/mj/wanfa/grid/xuezhan");
            Device.Click(z + "content/zidong/guan");
            Device.Click(z + "content/save");
            var save = Json(game.Received(MsgEnum.ClubChangeRoomConfiger));
            Assert.Equal((1, 1), (save.GetInt("index"), save.GetInt("isOn")));
            var info = save.GetField("info");
            // The mahjong choices come through as gameType 8, maxRound 12 and playType 1 for
            // xuezhan.
            Assert.Equal((8, 12, 1), (info.GetInt("gameType"), info.GetInt("maxRound"), info.GetInt("playType")));
            Assert.True(Game.Shows("fangan1/Text \"方案2（开启中）\""), Device.Screen());

            // the server keeps what was saved: reopened, the set reads it back
            Reply(game, "ClubGetRoomConfiger", new JSONObject(Game.Scripts("rooms.json")).GetField("ClubChangeRoomConfiger").ToString().Replace("\"ClubChangeRoomConfiger\"", "\"ClubGetRoomConfiger\""));
            Device.Click(Club + "bg/close");
            Assert.True(Game.Until(() => !Device.Screen().Contains("ClubUI")), Device.Screen());
            Device.Click(Hall + "club/grid/Child0");
            // Closing and reopening the club makes the window ask again, now getting the swapped
            // reply.
            Assert.True(Game.Shows("room/zuo/roomcount"), Device.Screen());
            Device.Click(Club + "room/zuo/zidongset");
            Device.Click(z + "fangangrid/fangan1");
            Assert.True(Game.Shows("content/mj/jushu/grid/12 [on]"), Device.Screen());
            Assert.Contains("content/mj/wanfa/grid/xuezhan [on]", Device.Screen());
            Assert.Contains("fangan1/Text \"方案2（开启中）\"", Device.Screen());
        }

        [Fact]
        public void ReplayControlsPauseAndChangeTheSpeed()
        {
            using var game = Game.InHall("rooms.json");
            game.Server.Push("{'act':'JoinRoom','msg':{'code':1,'gameType':8,'roomNum':345678,'roomType':1,'maxRound':8,'nowState':0,'players':[{'uid':10001,'nickName':'小明','headUrl':'1','seatNum':0}]}}".Replace('\'', '"'));
            Assert.True(Game.Shows("房号:345678"), Device.Screen());
            // nothing in the code enters a replay (SetHuiFang(true) has no caller): the test enters it as a record would
            MJGameController.UI.SetHuiFang(true);
            const string h = "GameManager/Windows/mjgameui(Clone)/HuiFangUI/";
            // The replay panel opens at speed 1.
            Assert.True(Game.Shows("HuiFangUI/Image/speed \"1\""), Device.Screen());
            Device.Click(h + "Image/up");
            Device.Click(h + "Image/up");
            Device.Click(h + "Image/up");
            Device.Click(h + "Image/up");
            // From 1, three clicks reach 4, so the fourth click is held at the limit instead of
            // giving 5.
            Assert.True(Game.Shows("HuiFangUI/Image/speed \"4\""), Device.Screen()); // at most 4
            // The shown speed is also the engine's time scale.
            Assert.Equal(4, Time.timeScale);
            Device.Click(h + "Image/button");
            // The middle button pauses with time scale 0, and a second click restores the speed
            // held before, 4.
            Assert.Equal(0, Time.timeScale);
            Device.Click(h + "Image/button");
            Assert.Equal(4, Time.timeScale);
            Device.Click(h + "Image/down");
            // Down lowers the speed by one, from 4 to 3.
            Assert.Equal(3, Time.timeScale);
            Device.Click(h + "back");
            // Leaving the replay sets the time scale back to 1.
            Assert.Equal(1, Time.timeScale);
        }
    }
}
