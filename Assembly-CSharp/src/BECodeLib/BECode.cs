/*
 * Stores a named tree of typed values and writes it to, or reads it from, a compact binary format,
 * optionally wrapped as Base64 text. Node holds one value with a TypeCode tag and its ordered
 * children. Save and Read walk the tree depth-first in the same order, and GetObjectFromBytes
 * turns each value's bytes back into an object according to its tag. Types outside TypeCode get
 * tags from a static registry that all nodes share and that AddCustomType fills. BECode wraps a
 * root node with a movable cursor, focusNode: AddNode appends under it, GetSon, FindNode and
 * ToParent move it, and Read<T> reads the value at it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace BECodeLib
{
    public class BECode
    {
        public class Node
        {
            public TypeCode type;
            public object obj;
            public List<Node> sons;
            public Node parent;
            public string name;
            /// <summary>
            /// Maps each registered Type to its boxed int code. It is static, so registrations hold
            /// for every node and every BECode, and a reader must register the same types in the
            /// same order as the writer for the codes to match.
            /// </summary>
            static Hashtable typeHash = null;
            /// <summary>
            /// Registered types by position; a code minus 19 is the index, so code 19 is the first
            /// registered type.
            /// </summary>
            static List<Type> types = null;
            /// <summary>
            /// UTF-16 with two bytes per char code unit, which is why Read doubles the name length
            /// byte.
            /// </summary>
            private Encoding encoding = Encoding.Unicode;

            public Node()
            {
                sons = new List<Node>();
            }

            /// <summary>
            /// Tags the value with its runtime TypeCode. Types whose code is Object, including
            /// byte[], take the code assigned by AddCustomType, so they must be registered first.
            /// obj must not be null, because GetType is called on it.
            /// </summary>
            public void SetObj<T>(T obj)
            {
                type = Type.GetTypeCode(obj.GetType());
                if (type == TypeCode.Object)
                    type = (TypeCode)(typeHash[obj.GetType()]);
                this.obj = obj;
            }

            /// <summary>
            /// Assigns codes from 19 up, past the highest built-in TypeCode (String, 18): the first
            /// registered type gets 19 and the second gets 20. Registering a type again keeps its
            /// first code.
            /// </summary>
            public static void AddCustomType(Type type)
            {
                if (types == null)
                {
                    typeHash = new Hashtable();
                    types = new List<Type>();
                }
                if (null == typeHash[type])
                {
                    typeHash[type] = types.Count + 19;
                    types.Add(type);
                }
            }

            public static TypeCode GetCustomTypeCode(Type type)
            {
                // Unboxes the stored code, so the type must already be registered.
                return (TypeCode)typeHash[type];
            }

            /// <summary>
            /// Writes a byte with the name's char count, the name in UTF-16, a type byte, a UInt32
            /// value length, the value bytes, a UInt16 son count, then each son in list order. A
            /// name "hp" holding int 5 with no sons takes 1+4+1+4+4+2 = 16 bytes. BitConverter uses
            /// the machine's byte order, so the reader and the writer must share it.
            /// </summary>
            public void Save(Stream stream)
            {
                // Names of up to 255 chars round-trip; for longer names the cast keeps only the
                // low 8 bits of the length.
                stream.WriteByte((byte)(name.Length));
                byte[] bytes = encoding.GetBytes(name);
                stream.Write(bytes, 0, bytes.Length);

                stream.WriteByte((byte)type);

                if (type == TypeCode.String)
                {
                    string str = (string)obj;
                    bytes = encoding.GetBytes(str);
                }
                else if (typeHash != null && typeHash.ContainsKey(typeof(byte[])) && type == (TypeCode)typeHash[typeof(byte[])])
                {
                    // A byte[] registered as a custom type is written as it stands rather than
                    // marshalled, because its length varies.
                    bytes = (byte[])obj;
                }
                else if (type == TypeCode.Char)
                {
                    // Two bytes, as BitConverter reads it back; the marshalled char is one.
                    bytes = BitConverter.GetBytes((char)obj);
                }
                else
                {
                    // Everything else, including registered custom structs, is copied out through
                    // the marshaller at its unmanaged size.
                    bytes = SerializeExact(obj);
                }

                // The length prefix lets Read allocate exactly the value's bytes without knowing
                // the type's size.
                stream.Write(BitConverter.GetBytes((UInt32)bytes.Length), 0, 4);

                stream.Write(bytes, 0, bytes.Length);

                // sons
                bytes = BitConverter.GetBytes(((UInt16)(sons.Count)));
                stream.Write(bytes, 0, bytes.Length);

                // Each son is written whole, recursively, so a son's entire subtree comes before
                // its next sibling.
                foreach (var node in sons)
                {
                    node.Save(stream);
                }
            }

            // if no the type in TypeCode ,you must use AddCustomType
            public void Read(Stream stream)
            {
                // The length byte counts UTF-16 code units of two bytes each. At end of stream
                // ReadByte gives -1, so len becomes -2 and the allocation below throws.
                int len = stream.ReadByte() * 2;

                // name 
                byte[] bytes = new byte[len];
                stream.Read(bytes, 0, len);

                name = encoding.GetString(bytes);

                // type
                type = (TypeCode)(stream.ReadByte());


                bytes = new byte[4];
                stream.Read(bytes, 0, 4);
                UInt32 objByteLen = BitConverter.ToUInt32(bytes, 0);

                // Only seekable streams can be checked; on other streams the stated length is
                // allocated as given.
                if (stream.CanSeek && objByteLen > stream.Length - stream.Position)
                {
                    throw new EndOfStreamException("node value length exceeds stream length");
                }

                bytes = new byte[objByteLen];
                stream.Read(bytes, 0, (int)objByteLen);

                // Tags that GetObjectFromBytes cannot map yield null rather than an exception, and
                // reading goes on with the son count.
                obj = GetObjectFromBytes(type, bytes);


                UInt16 sonsLen = 0;
                bytes = new byte[2];
                stream.Read(bytes, 0, bytes.Length);

                sonsLen = BitConverter.ToUInt16(bytes, 0);

                // Each son is linked to this node before it reads, and the reads consume the
                // stream in the order Save wrote it, so the tree returns with the same shape and
                // sibling order.
                for (UInt16 i = 0; i < sonsLen; i++)
                {
                    Node son = new Node();
                    sons.Add(son);
                    son.parent = this;
                    son.Read(stream);
                }
            }

            /// <summary>
            /// Copies the value's unmanaged layout through a temporary HGlobal block sized by
            /// Marshal.SizeOf. false is passed for fDeleteOld because the fresh block holds no
            /// earlier structure to release.
            /// </summary>
            public byte[] SerializeExact(object anything)
            {
                int rawsize = Marshal.SizeOf(anything);
                IntPtr buffer = Marshal.AllocHGlobal(rawsize);

                Marshal.StructureToPtr(anything, buffer, false);
                byte[] bytes = new byte[rawsize];
                Marshal.Copy(buffer, bytes, 0, rawsize);
                Marshal.FreeHGlobal(buffer);
                return bytes;
            }

            /// <summary>
            /// Reads exactly Marshal.SizeOf(anytype) bytes from the start of rawdatas and ignores
            /// any extra. It returns null when the array is shorter than that, so a truncated value
            /// becomes null.
            /// </summary>
            public object RawDeserialize(byte[] rawdatas, Type anytype)
            {
                int length = Marshal.SizeOf(anytype);
                if (length > rawdatas.Length)
                {
                    return null;
                }

                IntPtr bytesPtr = Marshal.AllocHGlobal(length);
                Marshal.Copy(rawdatas, 0, bytesPtr, length);
                object obj = Marshal.PtrToStructure(bytesPtr, anytype);
                Marshal.FreeHGlobal(bytesPtr);
                return obj;
            }
            /// <summary>
            /// Picks the decoder by tag: most primitives go through BitConverter at offset 0,
            /// decimal and sbyte through the marshaller, and strings are decoded as UTF-16. A
            /// TypeCode.Object tag yields a new empty object whatever the bytes hold.
            /// </summary>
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
                        return new object();
                    case TypeCode.SByte:
                        return RawDeserialize(bytes, typeof(sbyte));
                    case TypeCode.Single:
                        return BitConverter.ToSingle(bytes, 0);
                    case TypeCode.String:
                        return encoding.GetString(bytes);
                    case TypeCode.UInt16:
                        return BitConverter.ToUInt16(bytes, 0);
                    case TypeCode.UInt32:
                        return BitConverter.ToUInt32(bytes, 0);
                    case TypeCode.UInt64:
                        return BitConverter.ToUInt64(bytes, 0);
                    default:
                        {
                            // The registered byte[] code returns the buffer itself, at whatever
                            // length was stored.
                            if (typeHash != null && typeHash.ContainsKey(typeof(byte[])) && code == (TypeCode)typeHash[typeof(byte[])])
                            {
                                return bytes;
                            }
                            else
                            {
                                // Code 20 maps to types[1]. Built-in tags that reach this branch,
                                // such as DateTime (16), give a negative index (-3) and return
                                // null.
                                int typeIndex = (int)code - 19;
                                if (types == null || typeIndex < 0 || typeIndex >= types.Count)
                                {
                                    return null;
                                }
                                return RawDeserialize(bytes, types[typeIndex]);
                            }
                        }
                }
            }
        }

        /// <summary>
        /// The cursor for navigation and reads; most navigation methods assign it and return the
        /// new value.
        /// </summary>
        public Node focusNode;
        /// <summary>
        /// Set by the first AddNode or by Load; Save needs it to be set.
        /// </summary>
        public Node rootNode;

        /// <summary>
        /// The first call makes the root and points the cursor at it. Later calls append a son
        /// under the cursor without moving it, so building a nested level needs GetLastSon or
        /// GetSon to step in. After AddNode("r",0), AddNode("a",1) and AddNode("b",2), both a and b
        /// are sons of r.
        /// </summary>
        public Node AddNode<T>(string name, T v)
        {
            Node node = new Node();
            if (rootNode == null)
            {
                rootNode = node;
                focusNode = rootNode;
            }
            else
            {
                focusNode.sons.Add(node);
                node.parent = focusNode;
            }
            node.name = name;
            node.SetObj<T>(v);
            return node;
        }

        public void Read<T>(out T t)
        {
            // The cast unboxes, so T must be the exact stored type: reading an int node as long
            // throws InvalidCastException.
            t=(T)focusNode.obj;
        }

        public Node ToParent(string name)
        {
            if (name.Length > 0)
            {
            }
            // Moves the cursor up one level. At the root the parent is null, so the cursor stays
            // null until FindNode with a leading '/' or Load sets it again.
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
            // An index outside 0..count-1 throws ArgumentOutOfRangeException and leaves the cursor
            // where it was.
            return focusNode = focusNode.sons[i];
        }

        public Node GetSon(string name)
        {
            return GetSon(name, true);
        }

        /// <summary>
        /// Moves to the first son with exactly that name, so among sons sharing a name only the
        /// first is reachable this way. On a miss the exception is caught here, null is returned
        /// and the cursor stays put.
        /// </summary>
        public Node GetSon(string name, bool assert)
        {
            try
            {
                foreach (var node in focusNode.sons)
                {
                    if (node.name == name)
                    {
                        return focusNode = node;
                    }
                }
                throw new Exception("cant' find node :" + name);
            }
            catch (Exception)
            {
                if (assert)
                {
                }
            }
            return null;
        }

        public Node GetLastSon()
        {
            // Steps into the most recently added son, which pairs with AddNode to build nested
            // levels; it throws if the cursor has no sons.
            return focusNode = focusNode.sons[focusNode.sons.Count - 1];
        }

        public Node FindNode(string path)
        {
            return FindNode(path, true);
        }

        /// <summary>
        /// Splits the path on '/', and each empty segment resets the cursor to the root: "/a/b"
        /// starts at the root, "a/b" starts at the current cursor, and "a//b" goes back to the root
        /// before b. Each named segment steps in through GetSon. On a miss it returns null but
        /// leaves the cursor at the last segment found, so "/a/x" with no x leaves it on a.
        /// </summary>
        public Node FindNode(string path, bool assert)
        {
            try
            {
                string[] keys = path.Split('/');
                foreach (var s in keys)
                {
                    if (s.Length <= 0)
                    {
                        focusNode = rootNode;
                        continue;
                    }

                    if (GetSon(s) == null)
                    {
                        throw new Exception("cant' find node :" + path);
                    }
                }
            }
            catch (Exception)
            {
                if (assert)
                {
                }
                return null;
            }

            return focusNode;
        }

        public string GetName()
        {
            return focusNode.name;
        }

        /// <summary>
        /// UTF-16 for the Base64 text layer, so each Base64 character takes two bytes in the file
        /// and the Load methods decode it the same way.
        /// </summary>
        Encoding encoding = Encoding.Unicode;

        /// <summary>
        /// FileMode.Create replaces any existing file. The finally block closes the file even when
        /// serialization throws, which can leave a partly written file.
        /// </summary>
        public void Save(string filename, bool tobase64)
        {
            FileStream fstream = new FileStream(filename, FileMode.Create, FileAccess.Write);
            try
            {
                if (!tobase64)
                {
                    rootNode.Save(fstream);
                }
                else
                {
                    // The tree goes to memory first because Convert.ToBase64String needs the whole
                    // byte array.
                    MemoryStream mstream = new MemoryStream();
                    rootNode.Save(mstream);

                    byte[] bytes = new byte[mstream.Length];
                    mstream.Seek(0, SeekOrigin.Begin);
                    mstream.Read(bytes, 0, bytes.Length);

                    string str = Convert.ToBase64String(bytes);

                    bytes = encoding.GetBytes(str);
                    fstream.Write(bytes, 0, bytes.Length);
                }
            }
            finally
            {
                fstream.Close();
            }
        }

        /// <summary>
        /// Replaces the tree with a fresh root before reading, so a read that throws leaves a
        /// partly filled tree instead of the previous one. frombase64 must match the flag used when
        /// saving.
        /// </summary>
        public void Load(string filename, bool frombase64)
        {
            Node root = new Node();
            focusNode = root;
            rootNode = root;

            FileStream fstream = new FileStream(filename, FileMode.Open, FileAccess.Read);

            try
            {
                if (!frombase64)
                {
                    rootNode.Read(fstream);
                }
                else
                {
                    // Reads the whole file at once and decodes it as UTF-16 text, which matches
                    // what Save writes in Base64 mode.
                    byte[] bytes = new byte[fstream.Length];
                    fstream.Read(bytes, 0, (int)fstream.Length);

                    string str = encoding.GetString(bytes);

                    bytes = Convert.FromBase64String(str);

                    MemoryStream mstream = new MemoryStream();
                    mstream.Write(bytes, 0, bytes.Length);
                    mstream.Seek(0, SeekOrigin.Begin);
                    rootNode.Read(mstream);
                }
                focusNode = rootNode;
            }
            finally
            {
                fstream.Close();
            }
        }

        /// <summary>
        /// Takes the bytes of a Base64-mode file. Decoding runs before the tree is replaced, so
        /// malformed Base64 throws FormatException and keeps the old tree, while a failure inside
        /// Node.Read happens after the swap.
        /// </summary>
        public void Load(byte[] base64bytes)
        {
            string str = encoding.GetString(base64bytes);

            byte[] bytes = Convert.FromBase64String(str);
            MemoryStream mstream = new MemoryStream();

            mstream.Write(bytes, 0, bytes.Length);
            mstream.Seek(0, SeekOrigin.Begin);

            Node root = new Node();
            focusNode = root;
            rootNode = root;

            rootNode.Read(mstream);
            focusNode = rootNode;
        }
    }
}
