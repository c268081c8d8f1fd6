/*
 * Round-trips a tree of typed nodes through a temporary file with BECode and reads each one back
 * by path. It also checks that the first scene start writes a complete save even when the node
 * type tables are still empty.
 */
using System.IO;
using System.Reflection;
using BECodeLib;
using UnityEngine;
using Xunit;

public class SaveFileTests
{
	[Fact]
	public void TreeOfNodesSurvivesSaveAndLoad()
	{
		CrossScene.Instance();
		string file = Path.GetTempFileName();
		var be = new BECode();
		be.AddNode<string>("root", "");
		be.AddNode<string>("name", "Ann");
		be.AddNode<int>("count", 42);
		be.AddNode<Vector3>("pos", new Vector3(1, 2.5f, -3));
		// 250 is above the signed byte range, and the char below is outside ASCII, so values at
		// the edges of their types must also survive the file.
		be.AddNode<byte[]>("data", new byte[] { 1, 2, 250 });
		be.AddNode<char>("sign", '\u4e2d');
		be.AddNode<decimal>("price", 12.5m);
		be.Save(file, false);

		var back = new BECode();
		back.Load(file, false);
		string name;
		int count;
		Vector3 pos;
		byte[] data;
		back.FindNode("/name");
		back.Read(out name);
		back.FindNode("/count");
		back.Read(out count);
		back.FindNode("/pos");
		back.Read(out pos);
		back.FindNode("/data");
		back.Read(out data);
		Assert.Equal("Ann", name);
		Assert.Equal(42, count);
		Assert.Equal(new Vector3(1, 2.5f, -3), pos);
		Assert.Equal(new byte[] { 1, 2, 250 }, data);
		char sign;
		decimal price;
		back.FindNode("/sign");
		back.Read(out sign);
		back.FindNode("/price");
		back.Read(out price);
		Assert.Equal('\u4e2d', sign);
		Assert.Equal(12.5m, price);
	}

	[Fact]
	public void TheFirstStartWritesAWholeSaveBeforeAnyTypeIsRegistered()
	{
		// As in a new game process: no custom type registered yet when a scene's first text is looked up.
		foreach (string field in new[] { "typeHash", "types" })
			typeof(BECode.Node).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		// With both static fields set to null, the save this start writes must still hold the
		// player name and net area.
		Play.Start("RobotType");
		Assert.Equal("Player", MainMenuTests.Saved<string>("/name"));
		Assert.Equal(125, MainMenuTests.Saved<int>("/netarea"));
	}
}
