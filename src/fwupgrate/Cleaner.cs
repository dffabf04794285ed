/*
 * Deletes the contents of a directory tree recursively, and separately deletes files in one
 * directory whose text after the last dot equals a given suffix. Clean runs the recursive pass
 * twice on the same path. CleanFiles deletes a path that is not an existing folder as a file.
 * Otherwise it recurses into each subfolder before deleting the folder's own files.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace fwupgrate
{
    public class Cleaner
        {
            public static void Clean(string dir)
        {
                CleanFiles(dir);
                CleanFiles(dir);       //第一次没有清理干净，仍有文件残留，所以再次清理一次
            }

        /// <summary>
        /// 删除指定目录中指定后缀名的文件
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="suffixname"></param>
        public static void delete(string dir, string suffixname)
        {
            DirectoryInfo folder = new DirectoryInfo(dir);                 //创建目录文件夹对象

             string suffix;
                foreach (FileInfo file in folder.GetFiles())
                {
                    // If the name has no dot, LastIndexOf gives -1, so the whole name becomes the
                    // suffix; "fw.bin" yields "bin", and the == match is case-sensitive.
                    suffix=file.Name.Substring(file.Name.LastIndexOf(".")+1);
                   if(suffix==suffixname)
                    {
                        File.Delete(Path.Combine(dir, file.Name));
                        Console.WriteLine(file.Name);  
                    }
                }         
        }
            private static void CleanFiles(string dir)
            {
                if (Directory.Exists(dir) == false)//判断文件夹是否存在
                {
                    File.Delete(dir);//如果不存在删除文件
                    return;
                }

                string[] dirs = Directory.GetDirectories(dir); //获取该目录下所有文件夹的名称
                string[] files = Directory.GetFiles(dir);      //获取该目录下所有文件的名称
                if (dirs.Length > 0)//如果还有子文件夹
                {
                    foreach (string d in dirs)//遍历每一个子文件夹
                    {
                        if (Directory.GetFiles(d) == null)//判断是否存在
                        {
                            Directory.Delete(d);//如果不存在删除
                            return;
                        }
                        CleanFiles(d);//递归调用

                    }
                }
                if (files.Length > 0)
                {
                    foreach (string f in files)
                    {
                        File.Delete(f);//删除文件
                    }

                }
                else
                {
                    // The folder is removed only when it held no files at listing time, so a
                    // folder whose files were just deleted survives this pass and is removed by
                    // Clean's second pass.
                    Directory.Delete(dir, true);//删除文件夹
                }

            }
      } 
} 
