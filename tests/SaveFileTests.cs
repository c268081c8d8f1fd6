using System.IO;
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
		be.AddNode<byte[]>("data", new byte[] { 1, 2, 250 });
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
	}
}
