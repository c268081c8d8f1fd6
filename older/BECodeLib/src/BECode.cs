using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Collections;


namespace BECodeLib
{
	public class BECode
	{
		public Node focusNode;
		public Node rootNode;
		Encoding encoding = System.Text.Encoding.Unicode;

public BECode()
		{
			
		}

		public Node AddNode<T>(string name, T v)
		{
			Node node= new Node();
			if (rootNode == null) 
			{
				focusNode = rootNode = node;
			}
			else
			{
				this.focusNode.sons.Add(node);
                node.parent = this.focusNode;
			}
			node.name = name;
			node.SetObj(v);
			return node;
	        
		}
		
		public Node ToParent(string name)
		{
			Debug.Assert(focusNode != rootNode, "already at root!");
			if(name.Length >0)
			Debug.Assert(focusNode.parent.name == name, "already at root!");
			return focusNode = focusNode.parent;
		}
		public Node ToParent()
		{
            return ToParent("");
        }
		public int GetSonNum()
		{
			return focusNode.sons.Count;
		}
		public Node GetSon(int i)
		{
#if DEBUG
            Debug.Assert(i + 1 <= focusNode.sons.Count, "son index>count");
#endif
            return focusNode = (focusNode.sons[i]);
		}
		public Node GetSon(string name)
		{
			return GetSon(name,true);
		}
		public Node GetSon(string name,bool assert)
		{
			try
			{
				foreach (Node node in focusNode.sons)
				{
					if (node.name == name)
					{
						return focusNode = (node);
					}
				}
				throw new Exception("cant' find node :" +name);
			}
			catch (Exception e)
			{
				if(assert)	Debug.Assert(false,e.Message);
			}
			return null;
        }
        public Node GetLastSon()
        {
            return focusNode = focusNode.sons[focusNode.sons.Count - 1];
        }
        public class Node
        {
			public TypeCode type;
			public object obj;
			public List<Node> sons;
			public Node parent;
			public string name;
			Encoding encoding = System.Text.Encoding.Unicode;
			static System.Collections.Hashtable typeHash;
			static List<Type> types;

			public Node()
            {  
				sons = new List<Node>();
			}

			public static void AddCustomType(Type type)
			{
				if (types == null)
				{
					typeHash= new System.Collections.Hashtable();
					types = new List<Type>();
				}
				if (typeHash[type] == null)
				{
					typeHash[type] = (types.Count + 19);
					types.Add(type);
				}
			}

			public static TypeCode GetCustomTypeCode(Type type)
			{
				Debug.Assert(typeHash.ContainsKey(type), "cant find custom type");
				return (TypeCode)typeHash[type];
			}
			public void SetObj<T>(T obj)
			{
				this.type = Type.GetTypeCode(obj.GetType());
				if (this.type == TypeCode.Object)
				{
					this.type = (TypeCode)typeHash[obj.GetType()];
				}
				this.obj = obj;
			}
			public void Save(Stream stream)
			{
                Debug.Assert(name.Length < 0xff, "node's name is too long to save");
				stream.WriteByte((byte)(name.Length));
				byte[] bytes = encoding.GetBytes(name);
				stream.Write(bytes, 0, bytes.Length);
				stream.WriteByte((byte)this.type);
				if (this.type == TypeCode.String)
				{
					string s = (string)obj;
					bytes = encoding.GetBytes(s);
				}
				else
					if (typeHash != null && typeHash.ContainsKey(typeof(byte[])) && this.type == (TypeCode)typeHash[typeof(byte[])])
						bytes = (byte[])obj;
					else if (this.type == TypeCode.Char)
						// Two bytes, as BitConverter reads it back; the marshalled char is one.
						bytes = BitConverter.GetBytes((char)obj);
					else
						bytes = SerializeExact(obj);

				stream.Write(BitConverter.GetBytes((uint)bytes.Length), 0, 4);
				stream.Write(bytes, 0, bytes.Length);
				//sons
				bytes = BitConverter.GetBytes((ushort)sons.Count);
				stream.Write(bytes, 0, bytes.Length);
				foreach (Node node in sons)
				{
					node.Save(stream);
				}
			}
			public void Read(Stream stream)
            {
                
                int len =   stream.ReadByte()*2;
				byte[] bytes = new byte[len];
				stream.Read(bytes, 0, len);
				name = encoding.GetString(bytes);
				type = (TypeCode)stream.ReadByte();
				bytes= new byte[4];
				stream.Read(bytes, 0, 4);
				uint datalen = BitConverter.ToUInt32(bytes, 0);
				if (stream.CanSeek && datalen > stream.Length - stream.Position)
					throw new InvalidDataException("node data length exceeds the remaining stream length");
				bytes = new byte[datalen];
				stream.Read(bytes, 0, (int)datalen);
				obj = GetObjectFromBytes(type, bytes);
				//son
				ushort sonnum = 0;
				bytes = new byte[2];
				stream.Read(bytes, 0, bytes.Length);
				sonnum = BitConverter.ToUInt16(bytes, 0);
				for(ushort i =0;i<sonnum ;i++)
				{
					Node son =new Node ();
                    sons.Add(son); 
					son.parent = this;
					son.Read(stream);
				}

			}
			public byte[] SerializeExact(object anything)
			{
				int rawsize = Marshal.SizeOf(anything);
				IntPtr buffer = Marshal.AllocHGlobal(rawsize);
				Marshal.StructureToPtr(anything, buffer, false);
				byte[] rawdata = new byte[rawsize];
				Marshal.Copy(buffer, rawdata, 0, rawsize);
				Marshal.FreeHGlobal(buffer);
				return rawdata;
			}

			public  object RawDeserialize(byte[] rawdatas, Type anytype)
			{
				int rawsize = Marshal.SizeOf(anytype);
				if (rawsize > rawdatas.Length)
					return null;

				IntPtr buffer = Marshal.AllocHGlobal(rawsize);
				Marshal.Copy(rawdatas, 0, buffer, rawsize);
				object retobj = Marshal.PtrToStructure(buffer, anytype);
				Marshal.FreeHGlobal(buffer);
				return retobj;
			}
			public object GetObjectFromBytes(TypeCode code, byte[] bytes)
			{
				switch (code)
				{
					case TypeCode.Boolean:
						return BitConverter.ToBoolean(bytes, 0);

					case TypeCode.Byte:
						return bytes[0];
					case TypeCode.Char:
						return BitConverter.ToChar(bytes, 0);

					case TypeCode.Decimal:
						return RawDeserialize(bytes, typeof(decimal));
					case TypeCode.Double:
						return BitConverter.ToDouble(bytes, 0);
					case TypeCode.Int16:
						return BitConverter.ToInt16(bytes, 0);
					case TypeCode.Int32:
						return BitConverter.ToInt32(bytes, 0);
					case TypeCode.Int64:
						return BitConverter.ToInt64(bytes, 0);
					case TypeCode.Object:
						Debug.Assert(false, "cant be here");
						return new object();
					case TypeCode.SByte:
						return RawDeserialize(bytes, typeof(sbyte));
					case TypeCode.Single:
						return BitConverter.ToSingle(bytes, 0);
					case TypeCode.String:
						return (encoding.GetString(bytes));

					case TypeCode.UInt16:
						return BitConverter.ToUInt16(bytes, 0);
					case TypeCode.UInt32:
						return BitConverter.ToUInt32(bytes, 0);
					case TypeCode.UInt64:
						return BitConverter.ToUInt64(bytes, 0);
					default:
						if (typeHash != null && typeHash.ContainsKey(typeof(byte[])) && code == (TypeCode)typeHash[typeof(byte[])])
							return bytes;
						int index = (int)code - 19;
						if (types == null || index < 0 || index >= types.Count)
							throw new InvalidDataException("unknown type code " + (int)code);
						return RawDeserialize(bytes, types[index]);
				}
			}
		}
		public void Read<T>(out T t)
		{
			t = (T)this.focusNode.obj;


		}
		public string GetName()
		{
			return this.focusNode.name;
		}
		public void Save(string filename,bool tobase64)
		{
			FileStream stream = new FileStream(filename, FileMode.Create, FileAccess.Write);
			try
			{
				if (!tobase64)
				{
					//write tree
					rootNode.Save(stream);
				}
				else
				{
					MemoryStream mstream = new MemoryStream();
					rootNode.Save(mstream);
					byte[] bytes = new byte[mstream.Length];
					mstream.Seek(0, SeekOrigin.Begin);
					mstream.Read(bytes, 0, bytes.Length);
					string str = System.Convert.ToBase64String(bytes);
					bytes = encoding.GetBytes(str);
					stream.Write(bytes, 0, bytes.Length);
				}
			}
			finally
			{
				stream.Close();
			}
		}


		public void Load(string filename, bool frombase64)
		{
			rootNode = focusNode = new Node();
			FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
			Debug.Assert(stream.CanRead, "cant read file" + filename);
			try
			{
				if (!frombase64)
				{
					rootNode.Read(stream);
				}
				else
				{

					byte[] bytes = new byte[ stream.Length];
					stream.Read(bytes,0,(int) stream.Length);
					string str =   encoding.GetString(bytes);
					bytes = System.Convert.FromBase64String (str);
					MemoryStream mstream = new MemoryStream();
					mstream.Write(bytes, 0, bytes.Length);
					mstream.Seek(0, SeekOrigin.Begin);
					rootNode.Read(mstream);


				}
				focusNode = rootNode;
			}
			finally
			{
				stream.Close();
			}
		}
		public void Load(byte[] base64bytes)
		{
			string str = encoding.GetString(base64bytes);
			byte[]	bytes = System.Convert.FromBase64String(str);
			MemoryStream mstream = new MemoryStream();
			mstream.Write(bytes, 0, bytes.Length);
			mstream.Seek(0, SeekOrigin.Begin);
			rootNode = focusNode = new Node();
			rootNode.Read(mstream);
			focusNode = rootNode;
		}
		public Node FindNode(string path)
		{
			return FindNode(path, true);
		}
		public Node FindNode(string path,bool assert)
		{
			string[] ss = null;
			string s=null;
			try
			{
				ss = path.Split('/');
				foreach (var a in ss)
				{
					s = a;
					if (s.Length == 0)
						focusNode = rootNode;
					else
					if (GetSon(s) == null)
						throw new Exception("cant' find node :" + path);
				}
			}
			catch (Exception e)
			{
				if (assert)
				Debug.Assert(false, e.Message);
				return null;
			}
			return this.focusNode;
		}
	}
}
