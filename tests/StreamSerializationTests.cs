/*
 * Checks the AMF stream serialization by round trips. Each test writes a value with
 * Serialization.Serialize through an AmfComposer over a MemoryStream, reads it back through an
 * AmfParser, then compares exact bytes or fields of the decoded object or TreeNode. xunit builds a
 * new instance for each test, so the constructor resets Engine before every one. Map builds
 * TreeNode dictionaries so tests can hand-craft partial or malformed input. The last test swaps
 * the global logger for RecordingLogger and disposes it in finally, so no later test logs into it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PrideRen.LoggingModule;
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.AmfSerialization;
using PrideRen.StreamSerialization.Codegen;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using UnityEngine;
using Xunit;

public class StreamSerializationTests
{
    public StreamSerializationTests()
    {
        Engine.Reset();
    }

    /// <summary>
    /// ToArray copies every written byte whatever the stream's Position is, so no rewind is needed
    /// before returning.
    /// </summary>
    private static byte[] Write<T>(T message)
    {
        var stream = new MemoryStream();
        Serialization.Serialize(new AmfComposer(stream), message);
        return stream.ToArray();
    }

    /// <summary>
    /// T picks what the bytes are read as; several tests read the same bytes once as a typed
    /// command and once as a generic TreeNode.
    /// </summary>
    private static T Read<T>(byte[] bytes)
    {
        return Serialization.Deserialize<T>(new AmfParser(new MemoryStream(bytes)));
    }

    /// <summary>
    /// The indexer lets a later duplicate key overwrite an earlier one instead of throwing as Add
    /// would. A null value is kept as a key with a null node, which the extractor test relies on
    /// for "gone".
    /// </summary>
    private static TreeNode Map(params (string key, TreeNode value)[] entries)
    {
        var map = new Dictionary<string, TreeNode>();
        foreach (var entry in entries)
        {
            map[entry.key] = entry.value;
        }
        return new TreeNode(map);
    }

    [Fact]
    public void FlatCommandIsAnAmf3ObjectOfItsFields()
    {
        // Only seq is assigned, yet the expected bytes hold "ping" under cmd, so the command type
        // fills cmd itself and writes it before seq.
        byte[] ping = Write(new PrideRen.NetModule.StreamLuasrv.PingStreamCommand { seq = 5 });

        // The exact byte comparison pins the wire form, so any change to field order or encoding
        // of these two fields fails here.
        Assert.Equal(new byte[] { 0x0A, 0x0B, 0x01, 0x07, (byte)'c', (byte)'m', (byte)'d', 0x06, 0x09, (byte)'p', (byte)'i', (byte)'n', (byte)'g',
            0x07, (byte)'s', (byte)'e', (byte)'q', 0x04, 0x05, 0x01 }, ping);
        // The constructor sets cmd to "mute", and all four constructor values plus seq must
        // survive writing and reading.
        var mute = Read<MuteLuasrvCommand>(Write(new MuteLuasrvCommand("bob", 300, "spam") { seq = 9 }));
        Assert.Equal(("mute", "bob", 300, "spam", 9), (mute.cmd, mute.nick, mute.duration, mute.reason, mute.seq));
    }

    [Fact]
    public void OptionalFieldsAreLeftOut()
    {
        // The null constructor arguments are optional fields left unset. Only the non-null ones
        // plus cmd and seq may appear as keys, and Assert.Equal compares them as a sequence, so
        // their order matters too.
        var query = new ClanGetListLuasrvCommand("Wolves", null, null, "open", 1200, null, null, null, null, null, true, null) { seq = 3 };

        Assert.Equal(new[] { "cmd", "title", "joinMode", "rating", "joinRequestsOverflow", "seq" }, Read<TreeNode>(Write(query)).DictionaryValue.Keys);
        // A command with nothing set still carries cmd and seq.
        Assert.Equal(new[] { "cmd", "seq" }, Read<TreeNode>(Write(new SpectateLuasrvCommand())).DictionaryValue.Keys);
        // A null dictionary is left out and comes back null, not as an empty dictionary.
        Assert.Null(Read<MapModeRateData>(Write(new MapModeRateData())).PlayCountByMapModeId);
        // joinMode is read back through StringValue, and rating and joinRequestsOverflow through
        // Value; the fields that were never written stay null.
        var back = Read<ClanGetListLuasrvCommand>(Write(query));
        Assert.Equal(("Wolves", "open", 1200, true, 3), (back.title, back.joinMode.StringValue, back.rating.Value, back.joinRequestsOverflow.Value, back.seq));
        Assert.Null(back.tag);
        Assert.Null(back.membersCnt);
        Assert.Null(back.random);
    }

    [Fact]
    public void NestedObjectsListsAndVectorsRoundTrip()
    {
        // Covers objects nested in a list, a second shot whose position was never set, a large int
        // and float edge values. The asserts compare floats exactly, so -0.1f and 1e6f must come
        // back unchanged.
        var shots = new ShotsStreamCommand
        {
            memberId = 4,
            shots = new List<ShotsStreamCommandShot>
            {
                new ShotsStreamCommandShot { damage = 35, targetId = 300000000, bodyPart = 2, position = new StreamSerializationVector3 { x = 1.5f, y = -0.1f, z = 1e6f } },
                new ShotsStreamCommandShot { damage = 10 },
            },
        };
        // position is set to a default vector, so it is written and comes back as zeros, unlike
        // the unset shot position that comes back null.
        var instance = new TInstObjectsStreamCommandData
        {
            objectId = 200,
            prefab = 3,
            position = new StreamSerializationVector3(),
            rotation = new StreamSerializationQuaternion { x = 0.5f, w = -0.25f },
            userData = new List<double> { 0.25, -3 },
        };

        var shotsBack = Read<ShotsStreamCommand>(Write(shots));
        var instanceBack = Read<TInstObjectsStreamCommandData>(Write(instance));

        Assert.Equal(("shots", 4, 2), (shotsBack.cmd, shotsBack.memberId, shotsBack.shots.Count));
        ShotsStreamCommandShot first = shotsBack.shots[0];
        Assert.Equal((35, 300000000, 2, 1.5f, -0.1f, 1e6f), (first.damage, first.targetId, first.bodyPart, first.position.x, first.position.y, first.position.z));
        Assert.Null(shotsBack.shots[1].position);
        Assert.Equal((200, 3, 0.5f, -0.25f, 0f), (instanceBack.objectId, instanceBack.prefab, instanceBack.rotation.x, instanceBack.rotation.w, instanceBack.position.z));
        Assert.Equal(new List<double> { 0.25, -3 }, instanceBack.userData);
    }

    [Fact]
    public void DictionariesKeepTheirKeys()
    {
        // Assert.Equal on the two dictionaries needs both int keys back, including 12 whose value
        // is 0, so a zero value is not dropped like an optional field.
        var rates = new MapModeRateData { PlayCountByMapModeId = new Dictionary<int, int> { { 3, 10 }, { 12, 0 } } };
        // Mixes a list of objects, a string-keyed map and a bool in one command.
        var fight = new StartFightLuasrvCommand
        {
            members = new List<FightMember> { new FightMember { userId = 8, teamId = 1 } },
            pings = new Dictionary<string, int> { { "eu", 40 } },
            fairplay = true,
        };

        Assert.Equal(rates.PlayCountByMapModeId, Read<MapModeRateData>(Write(rates)).PlayCountByMapModeId);
        var fightBack = Read<StartFightLuasrvCommand>(Write(fight));
        Assert.Equal((8, 1, 40, true), (fightBack.members[0].userId, fightBack.members[0].teamId, fightBack.pings["eu"], fightBack.fairplay));
    }

    [Fact]
    public void UpdateFillsAnExistingObjectOnAThreadThatNeverSerialized()
    {
        // The input carries only pageSize and type, so Update must overwrite those two and keep
        // the rest: ratingId stays 5, pageSize goes from 10 to 20 and type becomes "weekly".
        byte[] partial = Write(Map(("pageSize", new TreeNode(20)), ("type", new TreeNode("weekly"))));
        // Declared as object because Update takes its target by ref object.
        object target = new GetRatingListCommand { ratingId = 5, pageSize = 10 };
        Exception error = null;

        // Runs Update on a fresh thread that has not serialized anything before. Any exception is
        // caught into error so the assertion below reports it, instead of it going unhandled on
        // the worker thread.
        var thread = new Thread(() =>
        {
            try
            {
                new GetRatingListCommandStreamSerializer().Update(new AmfParser(new MemoryStream(partial)), ref target);
            }
            catch (Exception e)
            {
                error = e;
            }
        });
        thread.Start();
        thread.Join();

        Assert.Null(error);
        var updated = (GetRatingListCommand)target;
        Assert.Equal(("getRatingList", 5, 20, "weekly"), (updated.cmd, updated.ratingId, updated.pageSize, updated.type));
    }

    [Fact]
    public void TreeNodeReadsEveryAmfValueAndWritesItBack()
    {
        // Hand-written AMF input with one entry per key; the asserts after the read state what
        // each entry must decode to.
        byte[] amf =
        {
            0x0A, 0x0B, 0x01,
            0x03, (byte)'n', 0x01,
            0x03, (byte)'u', 0x00,
            0x03, (byte)'t', 0x03,
            0x03, (byte)'i', 0x04, 0xFF, 0xFF, 0xFF, 0xFF,
            0x03, (byte)'d', 0x05, 0x40, 0x04, 0, 0, 0, 0, 0, 0,
            0x03, (byte)'s', 0x06, 0x05, (byte)'a', (byte)'b',
            0x03, (byte)'r', 0x06, 0x0C,
            0x03, (byte)'l', 0x09, 0x05, 0x01, 0x04, 0x01, 0x04, 0x02,
            0x03, (byte)'m', 0x09, 0x01, 0x03, (byte)'k', 0x04, 0x07, 0x01,
            0x03, (byte)'o', 0x0A, 0x13, 0x03, (byte)'P', 0x03, (byte)'x', 0x04, 0x09,
            0x03, (byte)'p', 0x0A, 0x05, 0x04, 0x0A,
            0x03, (byte)'q', 0x09, 0x02,
            0x01,
        };

        TreeNode tree = Read<TreeNode>(amf);

        // Both n and u come out as a null node, not as a node holding a null.
        Assert.Null(tree.DictionaryValue["n"]);
        Assert.Null(tree.DictionaryValue["u"]);
        Assert.Equal("{\"n\": null, \"u\": null, \"t\": true, \"i\": -1, \"d\": 2.5, \"s\": \"ab\", \"r\": \"ab\", \"l\": [1, 2], \"m\": {\"k\": 7}, "
            + "\"o\": {\"x\": 9}, \"p\": {\"x\": 10}, \"q\": [1, 2]}", tree.ToString());
        // A double node converts on demand: for 2.5, IntValue gives 2 and StringValue gives "2.5".
        Assert.Equal((TreeNodeType.DOUBLE, 2, "2.5"), (tree.DictionaryValue["d"].NodeType, tree.DictionaryValue["d"].IntValue, tree.DictionaryValue["d"].StringValue));
        // Writing the parsed tree and reading it back must print the same text, so whatever
        // TreeNode writes, TreeNode can read.
        Assert.Equal(tree.ToString(), Read<TreeNode>(Write(tree)).ToString());
        // A TreeNode field inside a typed command must carry the whole tree through unchanged.
        var request = Read<ClansSendJoinRequestLuasrvCommand>(Write(new ClansSendJoinRequestLuasrvCommand { clanId = 2, clientData = tree }));
        Assert.Equal(tree.ToString(), request.clientData.ToString());
    }

    [Fact]
    public void ExtractorsGiveDefaultsForMissingValues()
    {
        // "gone" maps to a null node, while "missing" has no key at all; the asserts below show
        // both fall back to the given default.
        TreeNode tree = Map(("level", new TreeNode(3)), ("gone", null), ("name", new TreeNode("x")));
        var model = new LuasrvModel<TreeNode, int>(null, tree);
        model.Add(new LuasrvModel<TreeNode, int>("level", new TreeNode(0)));
        model.Add(new LuasrvModel<TreeNode, int>("name", new TreeNode("x")));

        // ExtractInt gives 3 for "level" and 7 for both "missing" and "gone". ExtractString turns
        // the int 3 into "3". ExtractBool on the string "x" returns false despite the default
        // true, so a present non-bool value does not yield the default here.
        Assert.Equal((3, 7, 7, "3", false), (tree.ExtractInt("level"), tree.ExtractInt("missing", 7), tree.ExtractInt("gone", 7), tree.ExtractString("level"), tree.ExtractBool("name", true)));
        Assert.Null(ElmenexHelpers.ExtractNode(tree, "gone"));
        // ExtractNodeSafe returns a node even for a missing key, so chained extraction falls back
        // to 4 instead of throwing.
        Assert.Equal(4, tree.ExtractNodeSafe("missing").ExtractInt("x", 4));
        // Indexing a child that was never added gives a container holding type defaults: 0, null
        // and false.
        Assert.Equal((0, null, false), (ElmenexHelpers.GetContainer(model["missing"]).IntValue, model["missing"].GetContainer().StringValue, model["missing"].GetContainer().BoolValue));
        // "level" holding 0 counts as empty or default, "name" holding "x" does not, and neither
        // does the root holding that child.
        Assert.Equal((true, false, false), (model["level"].IsEmptyOrDefault(), model["name"].IsEmptyOrDefault(), model.IsEmptyOrDefault()));
        // Childs starts with the first added child, so Next reaches the second one, "name".
        Assert.Equal("name", model.Childs.Next.model.Key);
    }

    [Fact]
    public void WrongTypesThrowAndUnknownKeysAreLoggedAndSkipped()
    {
        var serializer = new HealStreamCommandStreamSerializer();
        object none = null;
        var log = new RecordingLogger();
        // The logger is global, so the installed one is disposed before RecordingLogger goes in,
        // and the finally disposes again so it does not leak into other tests.
        Logs.Dispose();
        Logs.InternalInit(log);
        try
        {
            // A serializer refuses an object of a different command type.
            Assert.StartsWith("Wrong type for Serialize", Assert.Throws<Exception>(() => serializer.Serialize(new AmfComposer(new MemoryStream()), new FixArmorStreamCommand())).Message);
            // Update with a null target throws instead of creating an object.
            Assert.EndsWith("serializable object is null", Assert.Throws<Exception>(() => serializer.Update(new AmfParser(new MemoryStream()), ref none)).Message);
            // A list at the top level, where an object is expected, fails with a key error.
            Assert.EndsWith("buffer.Id isn't key", Assert.Throws<Exception>(() => Read<HealStreamCommand>(Write(new TreeNode(new List<TreeNode> { new TreeNode(1) })))).Message);

            // An unknown key is skipped and logged while known keys still read; the logged title
            // names the type and the key.
            var heal = Read<HealStreamCommand>(Write(Map(("value", new TreeNode(5)), ("extra", new TreeNode(1)))));

            Assert.Equal(5, heal.value);
            Assert.Contains("DesrializationCallback(<HealStreamCommand>) Unhandled key='extra'", log.Titles);
        }
        finally
        {
            Logs.Dispose();
        }
    }

    /// <summary>
    /// Keeps only titles, which is all the assertion on logging needs.
    /// </summary>
    private class RecordingLogger : ILogger
    {
        public readonly List<string> Titles = new List<string>();

        public void Add(string title, object obj, LoggerLevel.Level level, StackTrace stackTrace)
        {
            Titles.Add(title);
        }
    }
}
