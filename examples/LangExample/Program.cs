using System;

namespace ResxEdit
{
    /// <summary>
    /// A caller's part: LangExample FLAG WORD... sets the language, loads the files and prints,
    /// for each WORD, its text by key, a tab, and its translation from Chinese.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Lang.languageflag = int.Parse(args[0]);
            Lang.Init();
            for (int i = 1; i < args.Length; i++)
            {
                Console.WriteLine(Lang.ReadResxBystrKey(args[i]) + "\t" + Lang.ReadResxBystrCommentOfCN(args[i]));
            }
        }
    }
}
