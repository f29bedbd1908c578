/*
 * Loads three .resx resource files named in config.txt into in-memory lists of key, value and
 * comment entries, and answers lookups against whichever file the language flag selects. Lang
 * keeps all of this in static state: Init reads config.txt for the file names, builds a ResxDemo
 * for each file, then applies the flag again so the current file is set. Each ResxDemo reads all
 * nodes of its file into resxlist when it is constructed. It finds entries by a linear key search,
 * replaces or appends entries, and can write the whole list back to disk. The reverse lookup
 * matches a value in the first file and returns the value stored under the same key in the current
 * file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Collections;
using System.Resources;

namespace ResxEdit
{
    public class Lang
    {
        static private ResxDemo resx_file1;
        static private ResxDemo resx_file2;
        static private ResxDemo resx_file3;
        static private string resx_file1name;
        static private string resx_file2name;
        static private string resx_file3name;
        static private string resx_file1header;
        static private string resx_file2header;
        static private string resx_file3header;
        /// <summary>
        /// The file that key lookups go to; it stays null until the languageflag setter runs, so
        /// lookups before Init fail.
        /// </summary>
        static private ResxDemo resx_current;
        /// <summary>
        /// Values 1 and 2 select the first and third files, and every other value, including the
        /// default 0, selects the second.
        /// </summary>
        static public int languageflag { get { return _languageflag; } set { _languageflag = value; if (_languageflag == 2)  resx_current = resx_file3;  else  if (_languageflag == 1)  resx_current = resx_file1;  else resx_current = resx_file2; } }
        static private int _languageflag = 0;
        /// <summary>
        /// Reads config.txt next to the executable and loads all three resource files. It must run
        /// before any lookup is made.
        /// </summary>
        static public void Init()
        {
            ResxDemo.AppPath = Application.StartupPath;
            getresxfilename();
           
            resx_file1 = new ResxDemo(resx_file1name);
            resx_file2 = new ResxDemo(resx_file2name);
            resx_file3 = new ResxDemo(resx_file3name);
            // Passing the flag through the setter again matters because any earlier assignment ran
            // before the files existed; with the default 0 this points resx_current at the second
            // file.
            languageflag = _languageflag;
        }
        static private void getresxfilename()
        {
            // Each line is split at '/' into a header and a file name, so a line "A/b.resx" gives
            // header "A" and name "b.resx".
            string strPath = Application.StartupPath + "\\config.txt";
            FileStream fs = new System.IO.FileStream(strPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            StreamReader r = new System.IO.StreamReader(fs, System.Text.Encoding.Default);
            string line;
            int i = 0;
            try
            {
                while ((line = r.ReadLine()) != null)
                {
                    // A line with no '/' makes strname[1] throw, and the finally block still
                    // closes the stream; lines after the third are read but not stored.
                    string[] strname = line.Split('/');
                    if (i == 0) 
                    { resx_file1header = strname[0];
                    resx_file1name = strname[1];
                    }
                    if (i == 1)
                    {
                        resx_file2header = strname[0];
                        resx_file2name = strname[1];
                    }
                    if (i == 2)
                    {
                        resx_file3header = strname[0];
                        resx_file3name = strname[1];
                    }
                    i++;
                }
            }
            finally
            {
                fs.Close();
                r.Close();
            }
        }

        /*************中文查英文单词************/
        static public string ReadResxBystrCommentOfCN(string strComment)
        {
            // The first file is always the source language; the text is matched against entry
            // values, not comments.
            return ResxDemo.ReadResxBystrComment(resx_file1, resx_current, strComment);
        }
        /*************根据strKey键值得到配置文件的值************/
        static public string ReadResxBystrKey(string strKey)
        {
            Language lg = resx_current.ReadResx(strKey);
            // A missing key yields a marker string instead of null, e.g. key "Save" gives "not
            // find strKey=Save".
            return lg == null ? string.Format("not find strKey={0}", strKey) : lg.strValue;
        }
    }
  
    public class Language
    {
        public string strKey;
        public string strValue;
        public string strComment;
        public Language()
        {

        }
    }
    public class ResxDemo
    {
        private string filename;
        public ArrayList resxlist = new ArrayList();
        public static string AppPath;
        public ResxDemo(string str)
        {
            // AppPath is static and must be set before any instance is built; Init does this
            // first.
            filename = AppPath + "\\" + str;
            readfiletodata();
        }
        private void readfiletodata()
        {
            // The referenced assembly names are passed to GetValue so that it can resolve the
            // node's type; a resource that is not a string makes the cast below throw.
            System.Reflection.AssemblyName[] assml = System.Reflection.Assembly.GetExecutingAssembly().GetReferencedAssemblies();
            ResXResourceReader reader = new ResXResourceReader(filename);
          
            // Without this setting the enumerator yields plain values instead of ResXDataNode, and
            // the cast below would fail and the comments would be lost.
            reader.UseResXDataNodes = true;
            IDictionaryEnumerator dicEnum = reader.GetEnumerator();
            while (dicEnum.MoveNext())
            {
                DictionaryEntry dr = (DictionaryEntry)dicEnum.Current;
                ResXDataNode node = (ResXDataNode)dr.Value;
                
                Language lg = new Language();
                lg.strKey = node.Name;
                lg.strValue = (string)node.GetValue(assml);
                lg.strComment = node.Comment;
                resxlist.Add(lg);
            }
        }
        public Language ReadResx(string id)
        {
            // The first entry with a matching key wins; a miss returns null, which callers must
            // check.
            foreach (Language item in resxlist)
            {
                if (item.strKey == id) return item;
            }
            return null;
        }
        public void AddResx(Language lg)
        {
            foreach (Language item in resxlist)
            {
                if (item.strKey == lg.strKey)
                {
                    // The loop is never resumed after Remove because the method returns at once;
                    // the replacement is appended, so the edited entry moves to the end of the
                    // list.
                    resxlist.Remove(item);
                    resxlist.Add(lg);
                    return;
                }
            }
            resxlist.Add(lg);
        }
       
        public bool savedatatofile()
        {
            
            // The file is rewritten entirely from resxlist, and any exception while writing is
            // reported only as false.
            ResXResourceWriter writer = new ResXResourceWriter(filename);
            try
            {
                foreach (Language item in resxlist)
                {
                    ResXDataNode node = new ResXDataNode(item.strKey,item.strValue);
                    node.Comment = item.strComment;
                    writer.AddResource(node);
                }
                writer.Generate();
                writer.Close();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }                       
        }
        static public string ReadResxBystrComment(ResxDemo resx1, ResxDemo resx2, string content)
        {
            // For each entry of resx1 whose value equals content, resx2 is searched for the same
            // key, and the first pair found returns; an entry whose key is absent from resx2 lets
            // the scan go on.
            foreach (Language lg1 in resx1.resxlist)
            {
                if (lg1.strValue == content)
                {
                    foreach (Language lg2 in resx2.resxlist)
                    {
                        if (lg2.strKey == lg1.strKey)
                        {
                            return lg2.strValue;
                        }
                    }
                }
            }
            return "not find content";
        }
    }
}
