/*
 * Saves and loads game state as indented JSON through Unity's JsonUtility, in a file at
 * file_path/save/file_name. Game_Data and Acm_Data are written to the same path of an instance, so
 * each kind needs its own File_Save with its own file name or one overwrites the other. Every I/O
 * or parse error is caught and logged, never thrown. A failed save reports nothing to the caller,
 * and a missing or unreadable file makes a load return null.
 */
using UnityEngine;
using System.IO;

//线性访问的文件类
public class File_Save
{
    private string File_Dir_Path = "";                 //存储文件路径的字符串
    private string Data_File_Name = "";               //存储文件名的字符串

    //构造函数参数，需要传入一个文件路径和文件名字符串
    public File_Save(string file_path, string file_name)
    {
        // The save folder is appended here, so all instances built with the same file_path share
        // one save directory, which Delete_Data removes as a whole.
        File_Dir_Path = file_path+ "/save";
        Data_File_Name = file_name;
    }

    //存储
    public void Save(Game_Data game_data)
    {
        //将字符串链接后的路径赋值给变量
        string full_path = Path.Combine(File_Dir_Path , Data_File_Name);
        try
        {
            //创建文件夹
            Directory.CreateDirectory(Path.GetDirectoryName(full_path));
            //将形参obje_data对象序列化成json字符串
            string json = JsonUtility.ToJson(game_data, true);
            // FileMode.Create truncates an existing file, so each save replaces the whole previous
            // contents.
            using (FileStream file = new FileStream(full_path, FileMode.Create))
            {
                using(StreamWriter flow = new StreamWriter(file)){
                    flow.Write(json);
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("保存失败:"+full_path+"\n"+e);
        }
    }

    //读取
    public Game_Data Load()
    {
        //将字符串链接后的路径赋值给变量
        string full_path = Path.Combine(File_Dir_Path,Data_File_Name);
        // Stays null when the file is missing or reading fails, so callers must treat null as no
        // save.
        Game_Data game_data=null;
        if (File.Exists(full_path))
        {
            try
            {
                string json = "";
                using (FileStream file = new FileStream(full_path, FileMode.Open))
                {
                    using (StreamReader flow = new StreamReader(file))
                    {
                        json = flow.ReadToEnd();
                    }
                }
                game_data = JsonUtility.FromJson<Game_Data>(json);
            }
            catch (System.Exception e)
            {
                Debug.Log("读取失败：" + full_path + "\n" + e);
            }
        }
            return game_data;
    }
    public void Save_acm(Acm_Data acm_data)
    {
        //将字符串链接后的路径赋值给变量
        string full_path = Path.Combine(File_Dir_Path, Data_File_Name);
        try
        {
            //创建文件夹
            Directory.CreateDirectory(Path.GetDirectoryName(full_path));
            //将形参obje_data对象序列化成json字符串
            string json = JsonUtility.ToJson(acm_data, true);
            using (FileStream file = new FileStream(full_path, FileMode.Create))
            {
                using (StreamWriter flow = new StreamWriter(file))
                {
                    flow.Write(json);
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("保存失败:" + full_path + "\n" + e);
        }
    }
    //读取
    public Acm_Data Load_acm()
    {
        //将字符串链接后的路径赋值给变量
        string full_path = Path.Combine(File_Dir_Path, Data_File_Name);
        Acm_Data acm_data = null;
        if (File.Exists(full_path))
        {
            try
            {
                string json = "";
                using (FileStream file = new FileStream(full_path, FileMode.Open))
                {
                    using (StreamReader flow = new StreamReader(file))
                    {
                        json = flow.ReadToEnd();
                    }
                }
                acm_data = JsonUtility.FromJson<Acm_Data>(json);
            }
            catch (System.Exception e)
            {
                Debug.Log("读取失败：" + full_path + "\n" + e);
            }
        }
        return acm_data;
    }
    public void Delete_Data() {
        // Path.Combine with one argument returns it unchanged. The recursive delete removes the
        // whole save folder with every file in it, not only this instance's file.
        string full_path = Path.Combine(File_Dir_Path);

        try
        {
            Directory.Delete(full_path,true);
        }
        catch (System.Exception e)
        {
            Debug.Log("删除失败:" + full_path + "\n" + e);
        }

    }
}
