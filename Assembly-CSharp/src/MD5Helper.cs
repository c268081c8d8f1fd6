using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;

public class MD5Helper
{
    private static MD5Helper instance;

    public MD5Helper ()
	{
	}
	
    public static MD5Helper Instance(){
	if (instance == null){
	    instance = new MD5Helper();
	}
	return instance;
    }

    public string GetMD5(string file)
	{

		System.IO.FileStream fileStream = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        // The whole file is read into memory; the checked cast throws OverflowException at 2 GB or
        // more.
        byte[] buffer = new byte[checked((int)fileStream.Length)];

		fileStream.Read(buffer, 0, (int)fileStream.Length);
        fileStream.Close();

        System.Security.Cryptography.MD5CryptoServiceProvider md5Provider = new System.Security.Cryptography.MD5CryptoServiceProvider();
		
        string md5hash = BitConverter.ToString(md5Provider.ComputeHash(buffer));
			
        // BitConverter gives "AB-01-…"; removing dashes leaves 32 uppercase hex digits, e.g.
        // "AB01…".
        md5hash = md5hash.Replace("-", "");

		return md5hash;
	}
    /// <summary>
    /// Remove name_xxxx.be5 => name
    /// </summary>
    /// <returns>
    /// The short name.
    /// </returns>
    /// <param name='file'>
    /// File.
    /// </param>
    public string GetShortName(string file){
	string result;
	// Cuts at the last underscore of the file name and keeps the directory: "maps/arena_9F3C.be5"
	// gives "maps/arena".
	if (file.LastIndexOf(".be5")>=0 && file.LastIndexOf('_')>file.LastIndexOfAny(new char[]{'/','\\'})){
	     result = file.Substring(0,file.LastIndexOf('_'));
	}else{
	    result = file;
	}
	return result;
    }

    /// <summary>
    /// Calculate file md5 and rename the file to name_xxxx.be5
    /// </summary>
    /// <param name='file'>
    /// File.
    /// </param>
    public void ChangeFileName(string file)
	{
	    String md5 = GetMD5(file);
            string shortName;
	    if (file.LastIndexOf('_')>file.LastIndexOfAny(new char[]{'/','\\'})){
		shortName = file.Substring(0,file.LastIndexOf('_'));
	    }else{
		shortName = file;
	    }
	    string newfile = shortName+"_"+md5+".be5";
		// A file already named after its content keeps its name.
		if (newfile==file){
		    return;
		}
		// File.Move throws if the destination exists, so an existing file with that name is
		// deleted first.
		if (File.Exists(newfile)){
		    File.Delete(newfile);
		}
		File.Move(file,newfile);
	}
}
