using System;
using System.IO;
using System.Security.Cryptography;

/// <summary>
/// 计算文件的MD5值
/// </summary>
using UnityEngine;
/// <summary>
/// Names level files after the MD5 of their content.
/// </summary>
public class MD5Helper
{
	static MD5Helper instance;
	public MD5Helper(){}
	
	public static MD5Helper Instance()
	{
		if(instance == null)
		{
			instance = new MD5Helper();
		}
		return instance;
	}
	
	public string GetMD5( string file )
	{
		FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);
		byte[] buffer = new byte[fileStream.Length];
		fileStream.Read(buffer,0, (int)fileStream.Length);
		fileStream.Close();
		
		MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
		// Gives 32 uppercase hex characters once the dashes are removed.
		string md5Str = BitConverter.ToString(md5Provider.ComputeHash(buffer));
		md5Str = md5Str.Replace("-","");
		return md5Str;
	}
	
	public string GetShortName(string file)
	{
		string shortName = null;
		// Strips the hash only when the name looks like a renamed .be5 file.
		if(file.LastIndexOf(".be5") >= 0 && file.LastIndexOf('_') > file.LastIndexOfAny(new char[]{'/','\\'}))
			shortName = file.Substring(0,file.LastIndexOf('_'));
		else
			shortName  = file;
		return shortName;
	}
	
	public void ChangeFileName(string file)
	{
		string md5Str = GetMD5(file);
		string shortName = null;
		// Whatever follows the last '_' of the file name is treated as an old hash. For example,
		// "castle_ab12.be5" becomes "castle_<32 hex>.be5".
		if(file.LastIndexOf('_') > file.LastIndexOfAny(new char[]{'/','\\'}))
			shortName = file.Substring(0 , file.LastIndexOf('_') );
		else
			shortName = file;
		string needFileName = shortName + "_" + md5Str + ".be5";
		// A file already named after its content keeps its name.
		if(needFileName == file)
			return;
		/// 存在同名，影响改名,删除同名，再改名
		if(File.Exists( needFileName ) )
		{
			// File.Move throws if the target already exists, so any file with that name is deleted
			// first.
			File.Delete(needFileName);
		}
		File.Move(file, needFileName);
	}
}
