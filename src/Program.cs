/*
 * Reads every line of ./url.txt and copies each one into one of five text files under ./结果, chosen
 * by which script extension the line contains, checked in a fixed order. Main shows the banner,
 * checks for the input file, waits for Enter and runs the classification loop. For each line,
 * file_put_contents opens, appends to and closes the target file, so no handle stays open between
 * lines.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace ConsoleApplication8
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.Title = "动态URL分类助手 （示例网） www.sample.example";
            Console.WriteLine("-------------------------------------------------------------------------------");
            Console.WriteLine("|                                                                             |");
            Console.WriteLine("|                              动态URL分类助手                                |");
            Console.WriteLine("|                                                                             |");
            Console.WriteLine("|                      示例网-帮助更多人提升自己创造价值！                    |");
            Console.WriteLine("|                                                                             |");
            Console.WriteLine("|                              www.sample.example                             |");
            Console.WriteLine("|                                                                             |");
            Console.WriteLine("|                   交流㈠群 100000001  交流㈡群 100000002                    |");
            Console.WriteLine("|                                                                             |");
            Console.WriteLine("-------------------------------------------------------------------------------");

            // The relative path resolves against the current working directory, not the
            // executable's folder.
            string file = "./url.txt";
            if (File.Exists(file)==false)
            {
                Console.WriteLine("                    shell文件缺失，请检查                                  ");
                System.Threading.Thread.Sleep(3000);
                // Exits with code 0 after a three-second pause so the message can be read.
                Environment.Exit(0);
            }
            string[] lines = File.ReadAllLines(file, Encoding.Default);


            Console.WriteLine("                     共有数据" + lines.Length + "条，按Enter键开始执行                                  ");
            Console.Read();
            if (Directory.Exists("./结果") == false)
            {
                Directory.CreateDirectory("./结果");
            }
            Console.WriteLine("                              正在处理，请稍后...                                  ");
           
            // Order matters: ".aspx" is tested before ".asp" because any line containing ".aspx"
            // also contains ".asp"; for example "x.aspx?id=1" goes to aspx.txt, not asp.txt.
            // Matching is an ordinal, case-sensitive substring search, so "X.PHP" ends up in
            // other.txt.
            for (int i = 0; i < lines.Length; i++)
            {

                //抽取网址
                if (lines[i].IndexOf(".aspx") != -1)
                {
                    file_put_contents("./结果/aspx.txt", lines[i] + "\r\n");
                }
                else if (lines[i].IndexOf(".asp") != -1)
                {
                    file_put_contents("./结果/asp.txt", lines[i] + "\r\n");
                }
                else if (lines[i].IndexOf(".php") != -1)
                {
                    file_put_contents("./结果/php.txt", lines[i] + "\r\n");
                }
                else if (lines[i].IndexOf(".jsp") != -1)
                {
                    file_put_contents("./结果/jsp.txt", lines[i] + "\r\n");
                }
                else{
                    // Lines matching none of the four extensions, including empty lines, are
                    // written here.
                    file_put_contents("./结果/other.txt", lines[i] + "\r\n");
                }

            }
            Console.WriteLine("");
            Console.WriteLine("                           处理完毕，请按Enter键退出                                  ");
            Console.Read();
            Console.Read();
        }

        /// <summary>
        /// Appends str to filepath, creating the file if it does not exist, so output from earlier
        /// runs is kept and grows; each call opens and closes the file once.
        /// </summary>
        public static void file_put_contents(string filepath, string str)
        {
            FileStream file = new FileStream(filepath, FileMode.Append);
            // Uses the same encoding as the input read (UTF-8 on .NET), so lines round-trip
            // unchanged.
            byte[] buf = Encoding.Default.GetBytes(str);
            file.Write(buf, 0, buf.Length);
            file.Flush();
            // Closing releases the handle so the next call for the same path can open it again.
            file.Close();
        }
    }
}
