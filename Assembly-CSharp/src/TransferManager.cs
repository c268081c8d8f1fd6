/*
 * Moves files between networked players over RPCs. The sender BZip2-compresses a file,
 * Base64-encodes it, sends a header with the lengths, then sends the text in chunks. The receiver
 * gathers the chunks in recvFiles under the file name, rebuilds and writes the file, then runs its
 * callbacks. For RPCNotifyClientFiles, the missing names are queued in needFiles and fetched one
 * at a time, and NetGameUI is told when none remain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.BZip2;
using UnityEngine;

public class TransferManager : MonoBehaviour {
	const int blocklength = 1024;
	
	public delegate void CBOnGetFile(NetworkPlayer player);
	
	/// <summary>
	/// Holds the receive state for one file: callbacks, the Base64 text so far, the expected Base64
	/// length, the uncompressed length and the player asked.
	/// </summary>
	private class RecvFileInfor  {
		public CBOnGetFile cb;
		public string base64;
		public int len = 0;
		public int orilen = 0;
		public NetworkPlayer sender;
	}
	
	Dictionary<NetworkPlayer, List<string> > needFiles = new Dictionary<NetworkPlayer, List<string>>();
	/// <summary>
	/// Keyed by file name, so only one transfer per name runs at a time.
	/// </summary>
	Dictionary<string, RecvFileInfor> recvFiles = new Dictionary<string, RecvFileInfor>();
	
	public void DelPlayer(NetworkPlayer  p)
	{
		needFiles.Remove(p);
		
		// Keys are gathered first because a Dictionary cannot be changed while it is being
		// enumerated.
		List<string> keys = new List<string>();
		foreach(KeyValuePair<string, RecvFileInfor> infors  in recvFiles)
		{
			if(infors.Value.sender == p)
				keys.Add(infors.Key);
		}
		foreach(string key in keys)
			recvFiles.Remove(key);
		
	}
	
	[RPC]
	void RPCNotifyClientFiles(string files, NetworkMessageInfo infor)
	{
		needFiles.Add(infor.sender, new List<string>());
		
		print ("NotifyClientFiles:" +files);
		// The list is colon-separated; names outside the game folders and files already on disk
		// are skipped.
		string[] fs = files.Split (new char[]{':'});
		foreach (string f in fs)
		{
			if (!IsInGameFolder(f))
				continue;
			if (!File.Exists (f))
			{
				needFiles[infor.sender].Add(f);
				print ("need file:" +f);
			}
		}
		RequestNextFile(infor.sender);
	}
	
	void RequestNextFile(NetworkPlayer p)
	{
		List<string > files = needFiles[p];
		if(files.Count > 0)
		{
			// Requests the last queued name with this method as the callback, so files arrive one
			// at a time and an empty list triggers the join notice.
			WantFile(p, files[files.Count-1], RequestNextFile);
			
			files.RemoveAt(files.Count-1);
		}
		else
			GetComponent<NetGameUI>().NotifyClientJoinRoom(p);
	}
	
	//ask for file from the host
	public void WantFileFromHost(string filename, CBOnGetFile cb)
	{
		// A transfer of that file still on its way answers this request too.
		if (recvFiles.ContainsKey(filename))
		{
			recvFiles[filename].cb += cb;
			return;
		}
		recvFiles.Add (filename, new RecvFileInfor());
		RecvFileInfor infor = recvFiles[filename];
		infor.cb = cb;
		networkView.RPC("RPCNotifyWantFile", RPCMode.Server, filename);
	}
	
	//ask for file from other player
	public void WantFile(NetworkPlayer player, string filename, CBOnGetFile cb)
	{
		// A transfer of that file still on its way answers this request too, called back for this player.
		if (recvFiles.ContainsKey(filename))
		{
			recvFiles[filename].cb += delegate(NetworkPlayer sender) { cb(player); };
			return;
		}
		recvFiles.Add (filename, new RecvFileInfor());
		RecvFileInfor infor = recvFiles[filename];
		infor.cb = cb;
		infor.sender = player;
		networkView.RPC("RPCNotifyWantFile", player, filename);
	}
	[RPC]
	void RPCNotifyWantFile(string file,NetworkMessageInfo infor)
	{
		if(!IsInGameFolder(file))
			return;
		
		if(Network.isClient)
		GetComponent<Chat>().AddMessage(Lang.S(Lang.V.Uploadfile)+":"+MD5Helper.Instance().GetShortName(file), Color.white);
		TransferFile(infor.sender, file);
	}
	
	private static bool IsInGameFolder(string filename)
	{
		try
		{
			string full = Path.GetFullPath(filename);
			// Accepts paths under the working directory or under the folder above
			// Application.dataPath; a path that cannot be resolved counts as outside.
			return IsUnder(full, Directory.GetCurrentDirectory()) || IsUnder(full, Application.dataPath + "\\..");
		}
		catch
		{
			return false;
		}
	}
	
	private static bool IsUnder(string full, string baseDir)
	{
		// The separator is appended so that a base of C:\game does not match C:\games\x.
		string b = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		return full.StartsWith(b, StringComparison.OrdinalIgnoreCase);
	}
	
	public void TransferFile(NetworkPlayer player, string filename) {
		print("TransferFile:" +filename);
		FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
		byte[] content = new byte[(int)fs.Length];
		fs.Read(content, 0, (int)fs.Length);
		fs.Close();
		
		MemoryStream ms = new MemoryStream();
		BZip2OutputStream outs = new BZip2OutputStream ( ms);
		outs.Write (content, 0, content.Length);
		outs.Close ();
		byte[] compressed = ms.ToArray();
		ms.Close();
		
		string base64 = Convert.ToBase64String (compressed, 0, compressed.Length);
		
		
		// The receiver sizes its buffer from the uncompressed length and uses the Base64 length to
		// know when every chunk has arrived.
		networkView.RPC ("RPCSendFileInfor", player, filename, content.Length, base64.Length);
		
		int  remaining = base64.Length ;
		while (remaining > 0) {
			//send file content
			int send = remaining >= blocklength ? blocklength : remaining;
			networkView.RPC("RPCSendFileContent", player, filename, base64.Substring (base64.Length-remaining, send));
			remaining -= send;
		}

	}
	
	[RPC]
	void RPCSendFileInfor(string filename, int orilen, int len)
	{
		print ("SendFileInfor:"+filename+"orilen="+orilen+"len="+len);
		// The entry must already exist from WantFile or WantFileFromHost; an unknown name throws
		// on lookup.
		RecvFileInfor infor = recvFiles[filename];
		infor.len = len;
		infor.orilen = orilen;
	}
	
	[RPC]
	void RPCSendFileContent(string filename, string block, NetworkMessageInfo infor)
	{
		RecvFileInfor recvinfor = recvFiles[filename];
		recvinfor.base64 += block;
		
		// The file is complete once the gathered text reaches the announced length; it is then
		// decoded and decompressed into a buffer of orilen bytes.
		if(recvinfor.base64.Length >= recvinfor.len)
		{
			byte[] compressed = Convert.FromBase64String(recvinfor.base64);
			MemoryStream ms = new MemoryStream(compressed);
			BZip2InputStream s= new BZip2InputStream(ms);
			byte[] content = new byte[recvinfor.orilen];
			s.Read (content, 0, content.Length);
			s.Close ();
			ms.Close();
			
			if(!IsInGameFolder(filename))
			{
				recvFiles.Remove(filename);
				return;
			}
			
			FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write);
			fs.Write(content, 0, content.Length);
			fs.Close();
			
			recvFiles.Remove(filename);
			
			// The entry is removed first, so a callback may request the same name again; callbacks
			// receive the sender of the last chunk.
			recvinfor.cb(infor.sender);
		}
		
	}
}
