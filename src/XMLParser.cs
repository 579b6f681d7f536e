/*
 * Reads a level file and hands each recognised element to the matching Level method, passing
 * itself so Level can pull the element's values through the Read helpers. The whole parse runs in
 * the constructor: it walks the file until the closing Level tag, dispatches key, door, room,
 * block, alien, wall, background and story elements, reports any other element to the top status
 * line, and closes the reader. ParserRead moves only between start and end tags, skipping text and
 * other node kinds.
 */
using System;
using System.Xml;
using Microsoft.Xna.Framework;
using System.IO;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class XMLParser
    {
        private string mFullPath;
        private bool mHasError = false;
        private XmlTextReader mParser = null;
        public XMLParser(string cmdFile, Level level)
        {

            // The absolute directory holding cmdFile, returned by FullPath.
            mFullPath = Path.GetFullPath(Path.GetDirectoryName(cmdFile));
            mParser = new XmlTextReader(cmdFile);
            // With no resolver, external resources such as DTDs are not fetched.
            mParser.XmlResolver = null;
            mParser.WhitespaceHandling = WhitespaceHandling.None;
            ParserRead();
            while (!IsEndElement("Level"))
            {
                if (IsElement() && !IsElement("Level"))
                {
                    if (IsElement("key"))
                    {
                        // Each Level handler reads from the current position; the ParserRead after
                        // it then moves on from wherever the handler stopped.
                        level.AddKeyByXML(this);
                        ParserRead();
                    }
                    else if (IsElement("door"))
                    {
                        level.AddDoorByXML(this);
                        ParserRead();
                    }
                    else if (IsElement("room"))
                    {
                        level.AddRoomByXML(this);
                        ParserRead();
                    }
                    else if (IsElement("block"))
                    {
                        level.AddBlockByXML(this);
                        ParserRead();
                    }   
                    else if(IsElement("alien"))
                    {
                        level.AddAlienByXML(this);
                        ParserRead();
                    }
                    else if(IsElement("wall"))
                    {
                        level.AddWallByXML(this);
                        ParserRead();
                    }
                    else if(IsElement("background"))
                    {
                        level.AddBackgroundByXML(this);
                        ParserRead();
                    }
                    else if(IsElement("story"))
                    {
                        level.AddStoryByXML(this);
                        ParserRead();
                    }
                    
                    else
                    {
                        // Only the unknown start tag is skipped, so its child elements are visited
                        // and dispatched in turn.
                        ParserError("Main Parser:");
                        ParserRead();
                    }
                }
                else
                    ParserRead();
            }
            mParser.Close();

        }
        // Returns true if positioned at the specified element
        public bool IsElement()
        {
            return mParser.NodeType == XmlNodeType.Element;
        }

        public bool IsElement(string elm)
        {
            return (mParser.NodeType == XmlNodeType.Element) &&
                mParser.Name.Equals(elm);
        }

        public bool IsEndElement()
        {
            return mParser.NodeType == XmlNodeType.EndElement;
        }

        public bool IsEndElement(string tag)
        {
            return (mParser.NodeType == XmlNodeType.EndElement) &&
                mParser.Name.Equals(tag);
        }

        // Moves to the next element
        public bool ParserRead()
        {
            bool result = mParser.Read();
            // Stops on the first start or end tag, and returns false at the end of input.
            while (result && !IsElement() && !IsEndElement())
                result = mParser.Read();
            return result;
        }

        public Vector3 ReadVector3()
        {
            float[] v = new float[3] { 0, 0, 0 };
            // The element text is parsed as a whitespace-separated float list and the end tag is
            // consumed; fewer than three values throws IndexOutOfRangeException.
            v = (float[])mParser.ReadElementContentAs(typeof(float[]), null);
            return new Vector3(v[0], v[1], v[2]);
        }

        public Vector2 ReadVector2()
        {
            float[] v = new float[2] { 0, 0 };
            // Works like ReadVector3 but needs two values; for example, "12 30" gives (12, 30).
            v = (float[])mParser.ReadElementContentAs(typeof(float[]), null);
            return new Vector2(v[0], v[1]);
        }

        public float ReadFloat()
        {
            return mParser.ReadElementContentAsFloat();
        }

        public int ReadInt()
        {
            return mParser.ReadElementContentAsInt();
        }

        public bool ReadBool()
        {
            // Only an integer value of 1 is true; 0 or 2 is false, and non-integer text throws.
            return (mParser.ReadElementContentAsInt() == 1);
        }

        public string ReadString()
        {
            string s = mParser.ReadElementContentAsString();
            return s.Trim();
        }

        public void ParserError(string msg)
        {
            // Messages go to the top status line; when the reader is on an element, its name and
            // value are shown too.
            mHasError = true;
            if (mParser.NodeType == XmlNodeType.Element)
                XNACS1Base.EchoToTopStatus("Unknown element: " + msg +
                    " NodeName(" + mParser.Name + ") Value=(" + mParser.Value + ")");
            else
                XNACS1Base.EchoToTopStatus("Parser error: " + msg);
        }

        public string FullPath()
        {
            return mFullPath;
        }
    }//end xmlparser class
}
