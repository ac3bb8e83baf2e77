/*
 * Tests the client's message layers without any UI. JSONObject is checked both building outgoing
 * messages and reading replies written with JsonNumberConverter. Message is fed a framed byte
 * stream in chunks, the way the socket receive fills it. TinyCodec encodes a nested tree through a
 * test-side IDataCtrl, then decodes the captured bytes back through the same object acting as
 * IDecoder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DraveRia;
using Newtonsoft.Json;
using Xunit;

namespace Program.Tests
{
    public class CoreTests
    {
        [Fact]
        public void JsonObjectRoundTripsSentMessages()
        {
            // as LogUI.OnClickAccountLog and MyClient.Send build them, parsed back as the server (and MyClient) reads text
            JSONObject log = new JSONObject();
            log.AddField("account", "10001");
            log.AddField("lastLogType", 2);
            log.AddField("act", 2);
            JSONObject club = new JSONObject();
            club.AddField("info", JSONObject.GetJson(new PDKRoomBaseInfo { gameType = 5, maxRound = 8 })); // ClubMoreZidong.ReqSaveSet
            // A value past int range, which the SetField below replaces with 7, the value read
            // back.
            club.AddField("clubid", 123456789012L);
            club.AddField("rate", 0.5);
            club.SetField("clubid", 7L);
            JSONObject back = new JSONObject(log.ToString());
            Assert.Equal("10001", back.GetString("account"));
            Assert.Equal(2, back.GetInt("lastLogType"));
            back = new JSONObject(club.ToString());
            Assert.Equal(8, back.GetField("info").GetInt("maxRound"));
            Assert.Equal(7, back.GetInt64("clubid"));
            Assert.Equal(0.5, back.GetDouble("rate"));
            // act went into the log message only, never into club.
            Assert.False(back.ContainsKey("act"));
        }

        [Fact]
        public void JsonObjectReadsReplies()
        {
            // a login reply as the sender writes it (JsonNumberConverter: long/decimal as strings)
            string reply = JsonConvert.SerializeObject(new { act = 2, uid = 10001L, nickName = "玩家", gold = 12.5m, lv = 3, headUrl = (string)null, cards = new[] { 13L, 26L } }, new JsonNumberConverter());
            JSONObject data = new JSONObject(reply);
            // uid arrives as the string "10001" and still reads as both int and long.
            Assert.Equal(10001, data.GetInt("uid"));
            Assert.Equal(10001L, data.GetInt64("uid"));
            Assert.Equal(12.5, data.GetDouble("gold"));
            Assert.Equal(new List<int> { 13, 26 }, data.GetField("cards").ToArrayInt());
            Assert.Equal("null", data.GetString("headUrl")); // PpcBankerListItem, GzchBankerListItem, the Bankers lists test for "null"
            // The mapping fills UserInfo's fields, gold 12.5 included, from the string-written
            // numbers.
            UserInfo user = data.DeserializeObject<UserInfo>();
            Assert.Equal(10001L, user.uid);
            Assert.Equal(12.5, user.gold);
            Assert.Equal("玩家", user.nickName);
            // LogUI.SaveAccount / ShowRecordAccount: an array of users kept in PlayerPrefs text
            JSONObject records = new JSONObject();
            // Adding values without keys makes records an array, read back with Count 2.
            records.Add(JSONObject.GetJson(user));
            records.Add(JSONObject.GetJson(new UserInfo { wxid = "w2" }));
            JSONObject read = new JSONObject(records.ToString());
            Assert.Equal(2, read.Count);
            Assert.Equal(10001L, read.ToArrayJson()[0].DeserializeObject<UserInfo>().uid);
            Assert.Equal("w2", read.DeserializeObject<List<UserInfo>>()[1].wxid);
            // SetField with an empty array replaces the field, so Count reads 0.
            data.SetField("Bankers", new JSONObject("[]"));
            Assert.Equal(0, data.GetField("Bankers").Count);
        }

        [Theory]
        [InlineData(1)]    // every packet split, header too
        [InlineData(4096)] // packets joined in one receive, a long one past the buffer
        public void MessageUnframesPacketsAsMyClientReceivesThem(int chunk)
        {
            // Four payloads: plain ASCII, multibyte text, one of about 3000 characters and an
            // empty object.
            string[] sent = { "{\"act\":1}", "{\"msg\":\"你好\"}", "{\"s\":\"" + new string('x', 3000) + "\"}", "{}" };
            // PackData frames each payload, and the frames are joined into one stream.
            byte[] stream = sent.SelectMany(Message.PackData).ToArray();
            Message msg = new Message();
            List<string> got = new List<string>();
            for (int at = 0; at < stream.Length;)
            {
                // MyClient: BeginReceive(msg.data, msg.startIndex, msg.RemainSize) then ReadMessage(count, OnMessageIn)
                int count = Math.Min(Math.Min(chunk, msg.RemainSize), stream.Length - at);
                Array.Copy(stream, at, msg.data, msg.startIndex, count);
                at += count;
                // ReadMessage calls got.Add for each complete payload and keeps a partial frame
                // for the next call; with chunk 1 that holds even for a header cut in two.
                msg.ReadMessage(count, got.Add);
            }
            Assert.Equal(sent, got);
            // startIndex back at 0 means no bytes were left over after the last frame.
            Assert.Equal(0, msg.startIndex);
        }

        /// <summary>the caller's part of the DraveRia codec: a decoder building DataValue trees and a byte pipe</summary>
        class TreeDecoder : IDecoder, IDataCtrl
        {
            /// <summary>
            /// The first value put, which here is the outer map.
            /// </summary>
            public DataValue root;
            /// <summary>
            /// Collects the bytes the codec writes while encoding.
            /// </summary>
            public MemoryStream written = new MemoryStream();
            /// <summary>
            /// Containers still taking children; the top one receives the next value.
            /// </summary>
            readonly Stack<DataValue> open = new Stack<DataValue>();
            /// <summary>
            /// Wraps v in a DataValue. The first one becomes root; later ones go into the container
            /// on top of open, appended to a list when k is null or stored under k in a map. A new
            /// list or map is pushed, so the adds that follow land inside it until its end call
            /// pops it. Returns 0 for every call.
            /// </summary>
            int Put(DataKey k, object v)
            {
                DataValue d = new DataValue(v);
                if (open.Count == 0) root = d;
                else if (k == null) ((List<DataValue>)open.Peek()).Add(d);
                else ((Dictionary<DataKey, DataValue>)open.Peek())[k] = d;
                if (v is List<DataValue> || v is Dictionary<DataKey, DataValue>) open.Push(d);
                return 0;
            }
            static Dictionary<DataKey, DataValue> Map() => new Dictionary<DataKey, DataValue>();
            public int addIntToList(int iVal) => Put(null, iVal);
            public int addFloatToList(float fVal) => Put(null, fVal);
            public int addStringToList(string s) => Put(null, s);
            public int addListToList() => Put(null, new List<DataValue>());
            public int addMapToList() => Put(null, Map());
            public int addDummyToList() => Put(null, null);
            public int addIntToMap(DataKey k, int iVal) => Put(k, iVal);
            public int addFloatToMap(DataKey k, float fVal) => Put(k, fVal);
            public int addStringToMap(DataKey k, string s) => Put(k, s);
            public int addListToMap(DataKey k) => Put(k, new List<DataValue>());
            public int addMapToMap(DataKey k) => Put(k, Map());
            public int addDummyToMap(DataKey k) => Put(k, null);
            public int beginWithList() => Put(null, new List<DataValue>());
            public int beginWithMap() => Put(null, Map());
            public int endList() { open.Pop(); return 0; }
            public int endMap() { open.Pop(); return 0; }
            public bool Begin() => true;
            public void End() { }
            public bool Init(short compress = -1, short crypto = -1) => true;
            /// <summary>
            /// The codec gets no input here; bytes reach it only through PushRawData.
            /// </summary>
            public int ReadData(byte[] out_data) => 0;
            /// <summary>
            /// Reports every byte as taken.
            /// </summary>
            public int WriteData(byte[] data) { written.Write(data); return data.Length; }
        }

        [Fact]
        public void TinyCodecEncodesAndDecodesMapThroughPoll()
        {
            TinyCodec codec = new TinyCodec();
            TreeDecoder caller = new TreeDecoder();
            // The same object serves as both decoder and data control, so encoding writes into
            // written and decoding builds root.
            Assert.True(codec.Init(caller, caller));
            // the shape MJGameUI.SomeOneApplyStart reads, plus floats, an int key and dummies
            codec.beginWithMap();
            codec.addIntToMap((DataKey)"leftTime", 15);
            codec.addFloatToMap((DataKey)"rate", 1.5f);
            codec.addStringToMap(new DataKey(7), "七");
            codec.addDummyToMap((DataKey)"none");
            codec.addMapToMap((DataKey)"firstChoose");
            codec.addStringToMap((DataKey)"nickname", "张三");
            codec.endMap();
            codec.addListToMap((DataKey)"chooseInfo");
            codec.addMapToList();
            codec.addIntToMap((DataKey)"uid", 1002);
            codec.addStringToMap((DataKey)"avatar", "3");
            codec.endMap();
            codec.addIntToList(-4);
            codec.addFloatToList(0.25f);
            codec.addStringToList("x");
            codec.addDummyToList();
            codec.addListToList();
            // The first endList closes the empty inner list and the second closes chooseInfo;
            // endMap then closes the root.
            codec.endList();
            codec.endList();
            codec.endMap();
            byte[] bytes = caller.written.ToArray();
            // pushed back in two parts, the cut inside an element
            Assert.Equal(20, codec.PushRawData(bytes.Take(20).ToArray()));
            // Poll decodes what the first 20 bytes complete and returns the bytes it consumed. The
            // rest is decoded after the second push, and the two counts sum to the whole length.
            int done = codec.Poll();
            codec.PushRawData(bytes.Skip(20).ToArray());
            Assert.Equal(bytes.Length, done + codec.Poll());

            var obj = (Dictionary<DataKey, DataValue>)caller.root;
            Assert.Equal(15, (int)obj[(DataKey)"leftTime"]);
            Assert.Equal(1.5f, obj[(DataKey)"rate"].value);
            Assert.Equal("七", (string)obj[new DataKey(7)]);
            // Int key 7 and string key "7" stay distinct.
            Assert.False(obj.ContainsKey((DataKey)"7"));
            Assert.Null(obj[(DataKey)"none"].value);
            Assert.Equal("张三", (string)((Dictionary<DataKey, DataValue>)obj[(DataKey)"firstChoose"])[(DataKey)"nickname"]);
            List<DataValue> chooseInfo = (List<DataValue>)obj[(DataKey)"chooseInfo"];
            var choose = (Dictionary<DataKey, DataValue>)chooseInfo[0];
            Assert.Equal(1002, (int)choose[(DataKey)"uid"]);
            Assert.Equal("3", (string)choose[(DataKey)"avatar"]);
            // The list items after the map, with the dummy read back as null.
            Assert.Equal(new object[] { -4, 0.25f, "x", null }, chooseInfo.Skip(1).Take(4).Select(v => v.value));
            Assert.Empty((List<DataValue>)chooseInfo[5]);
        }
    }
}
