/*
 * Writes the scraped HTML files under C:\NewsClipping, in a naver or nate subfolder chosen by
 * kind, and also copies, finds or deletes a NewsClipping.pdb file and the folder itself. writefile
 * and appendfile return null on success. On failure they show the exception message in a message
 * box and return it. appendfile creates no folders, so writefile must run first for each file.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace NewsClipping
{
 public class nsFile
 {
  public nsFile()
  {
  }
    public string writefile(int kind, string sfile, string sbody)
    {
        try
        {
            string newspath = null;
            string nsclipping = @"C:\NewsClipping";
            if(!Directory.Exists(nsclipping))
                Directory.CreateDirectory(nsclipping);
            if(kind == (int)nsDef.eKIND.naver)
                newspath = nsclipping + @"\naver";
            else if(kind == (int)nsDef.eKIND.nate)
                newspath = nsclipping + @"\nate";
            else
                newspath = nsclipping;

            // Unknown kinds map to the root folder, which exists by this point, so only the naver
            // and nate subfolders can be created here.
            if((kind != 0) && (Directory.Exists(newspath) == false))
                Directory.CreateDirectory(newspath);
            sfile = newspath + "\\" + sfile;

            // An existing file is deleted first, so each call starts the file afresh with sbody.
            if (File.Exists(sfile))
                File.Delete(sfile);
            StreamWriter sw = File.CreateText(sfile);
            sw.Write(sbody);
            sw.Close();

        }
        catch (Exception e)
        {
            MessageBox.Show(e.Message);
            return e.Message;
        }
        return null;
    }
    public string appendfile(int kind, string sfile, string sbody)
    {
        try
        {
            string newspath = null;
            string nsclipping = @"C:\NewsClipping";
            if(kind == (int)nsDef.eKIND.naver)
                newspath = nsclipping + @"\naver";
            else if (kind == (int)nsDef.eKIND.nate)
                newspath = nsclipping + @"\nate";
            else
                newspath = nsclipping;

            sfile = newspath + "\\" + sfile;
            StreamWriter sw = File.AppendText(sfile);
            // Each append puts the two characters \n\r before the body, so every appended piece
            // starts after a line break.
            sw.Write("\n\r");
            sw.Write(sbody);
            sw.Close();

        }
        catch (Exception e)
        {
            MessageBox.Show(e.Message);
            return e.Message;
        }
        return null;
    }
    public void makedirectory(string targetpath)
    {
        Directory.CreateDirectory(targetpath);
    }
    public void copyfile(string targetpath)
    {
        string sourcepath = @"C:\NewsClipping";
        string nfile = "NewsClipping.pdb";
  
        try
        {
            // Copies NewsClipping.pdb from the root folder into targetpath, overwriting any
            // existing copy. Errors are only shown, not returned.
            File.Copy( sourcepath +@"\"+ nfile, targetpath + @"\" + nfile, true);
        }
        catch (Exception e)
        {
            MessageBox.Show(e.Message);
        }
    }
    public void deletefile()
    {
        string targetpath = @"C:\NewsClipping";
        try
        {
            // Removes the whole C:\NewsClipping tree, including every written news file.
            Directory.Delete(targetpath, true);
        }
        catch (Exception e)
        {
            MessageBox.Show(e.Message);
        }
    }
    public bool findfile()
    {
        bool ret;
        string sdir = @"C:\NewsClipping\";
        string sfile = @"NewsClipping.pdb";
 
        try
        {
            // Reports whether NewsClipping.pdb exists in the root folder. An exception gives false
            // after the message box.
            ret = File.Exists(sdir + sfile);
        }
        catch (Exception e)
        {
            MessageBox.Show(e.Message);
            ret = false;
        }
        return ret;
    }
 }
}
