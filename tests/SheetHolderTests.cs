/*
 * Tests SheetHolder's default naming, positioned insertion, unique-name checks, text storage,
 * rename, delete and save/load, each on a fresh holder.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Jotter.Tests
{
    public class SheetHolderTests
    {
        /// <summary>
        /// Cast&lt;Sheet&gt; lets this read Sheets even if that collection only implements
        /// non-generic IEnumerable.
        /// </summary>
        static string[] Names(SheetHolder Holder)
        {
            return Holder.Sheets.Cast<Sheet>().Select(s => s.Name).ToArray();
        }

        [Fact]
        public void DefaultNameIsFirstFree()
        {
            SheetHolder holder = new SheetHolder();
            holder.AddSheet("Sheet2");
            // Sheet1 is returned although Sheet2 exists, so the default name fills the lowest free
            // number rather than counting sheets; once 1 and 2 are taken, Sheet3 follows.
            Assert.Equal("Sheet1", holder.NextDefaultSheetName());
            holder.AddSheet(0, "Sheet1");
            Assert.Equal("Sheet3", holder.NextDefaultSheetName());
        }

        [Fact]
        public void AddAtEndOrIndexRefusesTakenName()
        {
            SheetHolder holder = new SheetHolder();
            holder.AddSheet("A");
            holder.AddSheet("C");
            // Index 1 lands between A and C, so the index is a position in the current list.
            holder.AddSheet(1, "B");
            Assert.Equal(new[] { "A", "B", "C" }, Names(holder));
            // Both AddSheet overloads reject a duplicate with a plain Exception carrying this
            // message.
            Assert.Equal("This name is already in use.", Assert.Throws<Exception>(() => holder.AddSheet("B")).Message);
            Assert.Throws<Exception>(() => holder.AddSheet(0, "C"));
        }

        [Fact]
        public void SetAndGetText()
        {
            SheetHolder holder = new SheetHolder();
            holder.AddSheet("A");
            holder.SetSheet("A", "note");
            Assert.Equal("note", holder.GetSheet("A"));
            // Setting text for an unknown name throws instead of creating the sheet.
            Assert.Throws<Exception>(() => holder.SetSheet("B", "x"));
        }

        [Fact]
        public void RenameKeepsTextRefusesTakenName()
        {
            SheetHolder holder = new SheetHolder();
            holder.AddSheet("A");
            holder.AddSheet("B");
            holder.SetSheet("A", "note");
            holder.RenameSheet("A", "C");
            Assert.Equal("note", holder.GetSheet("C"));
            // The failed rename leaves names and order unchanged, and the earlier rename kept A's
            // slot for C.
            Assert.Equal("This name is already in use.", Assert.Throws<Exception>(() => holder.RenameSheet("C", "B")).Message);
            Assert.Equal(new[] { "C", "B" }, Names(holder));
        }

        [Fact]
        public void DeleteRefusesUnknown()
        {
            SheetHolder holder = new SheetHolder();
            holder.AddSheet("A");
            holder.AddSheet("B");
            holder.DelSheet("A");
            Assert.Equal(new[] { "B" }, Names(holder));
            // Deleting a name that is no longer present throws.
            Assert.Throws<Exception>(() => holder.DelSheet("A"));
        }

        [Fact]
        public void SaveThenLoadKeepsSheets()
        {
            string file = Path.GetTempFileName();
            // Joining 0 to 299 with spaces gives 790 digits plus 299 spaces, 1089 characters, so
            // the round trip carries more than a tiny payload.
            string text = string.Join(" ", Enumerable.Range(0, 300));
            SheetHolder holder = new SheetHolder();
            holder.AddSheet("A");
            holder.AddSheet("B");
            holder.SetSheet("B", text);
            holder.Save(file);
            SheetHolder loaded = SheetHolder.Load(file);
            Assert.Equal(new[] { "A", "B" }, Names(loaded));
            Assert.Equal(text, loaded.GetSheet("B"));
            File.WriteAllText(file, "not a save");
            // Bytes that are not a save make Load throw rather than return an empty holder.
            Assert.ThrowsAny<Exception>(() => SheetHolder.Load(file));
            File.Delete(file);
            // A missing file, or a path whose folder does not exist, loads as an empty holder.
            Assert.Empty(SheetHolder.Load(file).Sheets);
            Assert.Empty(SheetHolder.Load(Path.Combine(file, "sheets.dat")).Sheets);
        }
    }
}
