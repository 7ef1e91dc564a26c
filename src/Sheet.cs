/*
 * Keeps an ordered list of named text sheets, with add and rename refusing duplicate names. Save
 * serializes the whole holder, deflates the bytes and writes them to a file. Load reverses that
 * chain and returns an empty holder when the file or its directory is missing. Sheet is a
 * serializable name and text pair.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Jotter
{
    [Serializable]
    class SheetHolder
    {
        /// <summary>
        /// Each item is cast to Sheet during foreach, so any other item type would throw. The
        /// list's order is kept and saved with the holder.
        /// </summary>
        public System.Collections.ArrayList Sheets = new System.Collections.ArrayList();

        /// <summary>
        /// Names are compared exactly and case-sensitively. A missing sheet and an empty sheet both
        /// give "".
        /// </summary>
        public string GetSheet(string Name)
        {
            foreach(Sheet s in Sheets)
            {
                if (s.Name == Name)
                    return s.Text;
            }
            return "";
        }
        /// <summary>
        /// Counts up from Sheet1 and returns the first free name. With Sheet1 and Sheet3 present,
        /// i=1 clashes and i=2 is free, giving "Sheet2".
        /// </summary>
        public string NextDefaultSheetName()
        {
            bool found = false;
            int i = 0;
            string name = "";
            while(!found)
            {
                i++;

                name = "Sheet" + i.ToString();

                found = true;

                foreach(Sheet s in Sheets)
                {
                    if (s.Name == name)
                        found = false;
                }
            }

            return name;
        }
        public void AddSheet(string Name)
        {
            foreach(Sheet s in Sheets)
            {
                if (s.Name == Name)
                    throw new Exception("This name is already in use.");
            }

            Sheets.Add(new Sheet(Name));
        }
        /// <summary>
        /// Inserts at the given list position after the same duplicate check.
        /// </summary>
        public void AddSheet(int index, string Name)
        {
            foreach (Sheet s in Sheets)
            {
                if (s.Name == Name)
                    throw new Exception("This name is already in use.");
            }

            Sheets.Insert(index, new Sheet(Name));
        }
        /// <summary>
        /// Checking every name first means nothing is renamed on a conflict. Renaming a sheet to
        /// its own name also throws, and a missing Name changes nothing.
        /// </summary>
        public void RenameSheet(string Name, string NewName)
        {
            foreach (Sheet s in Sheets)
            {
                if (s.Name == NewName)
                    throw new Exception("This name is already in use.");
            }

            foreach(Sheet s in Sheets)
            {
                if (s.Name == Name)
                    s.Name = NewName;
            }
        }
        /// <summary>
        /// Throws if no sheet has this name.
        /// </summary>
        public void SetSheet(string Name, string Text)
        {
            bool found = false;

            foreach (Sheet s in Sheets)
            {
                if (s.Name == Name)
                {
                    s.Text = Text;
                    found = true;
                }
            }
            if (!found)
                throw new Exception("Sheet not found.");
        }
        public void DelSheet(string Name)
        {
            bool found = false;

            // Only a placeholder, since Remove is called only when a match was found.
            Sheet sheetToDelete = new Sheet("");

            foreach(Sheet s in Sheets)
            {
                if (s.Name == Name)
                {
                    sheetToDelete = s;
                    found = true;
                }
            }

            if (found)
                Sheets.Remove(sheetToDelete);
            else
                throw new Exception("Can't find the sheet to delete.\n(But you don't need it anyway...)");
        }

        /// <summary>
        /// Creates or truncates the file. Writing a byte array adds no length prefix, so the file
        /// holds only the compressed bytes, which Load reads whole.
        /// </summary>
        public void Save(string filename)
        {
            try
            {
                using (BinaryWriter Writer = new BinaryWriter(File.Open(filename, FileMode.Create, FileAccess.Write)))
                {
                    Writer.Write(Jotter.Compression.Compression.Compress(Serializer.Serializer.ObjectToByteArray(this)));
                    Writer.Flush();
                    Writer.Close();
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Only missing-file and missing-directory errors are caught. Errors from unreadable or
        /// corrupt data still reach the caller.
        /// </summary>
        public static SheetHolder Load(string filename)
        {
            try
            {
                using (BinaryReader Reader = new BinaryReader(File.Open(filename, FileMode.Open, FileAccess.Read)))
                {
                    byte[] data = new byte[Reader.BaseStream.Length];
                    Reader.Read(data, 0, (int)Reader.BaseStream.Length);

                    return (SheetHolder)Serializer.Serializer.ByteArrayToObject(Compression.Compression.Decompress(data));
                }
            }
            catch (Exception ex) when (ex is FileNotFoundException || ex is DirectoryNotFoundException)
            {
                return new SheetHolder();
            }

        }
    }
    [Serializable]
    public class Sheet
    {
        public string Name;
        public string Text;

        /// <summary>
        /// Text starts as "" rather than null, so a new sheet reads back as empty text.
        /// </summary>
        public Sheet(string Name)
        {
            this.Name = Name;
            this.Text = "";
        }
        public Sheet(string Name, string Text)
        {
            this.Name = Name;
            this.Text = Text;
        }
    }
}
