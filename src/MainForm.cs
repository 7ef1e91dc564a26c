/*
 * Shows a tabbed text editor where each tab is one named sheet kept in a SheetHolder. The holder
 * is loaded from a file under the user's application data folder when the form is built, and saved
 * back when the form closes. Tab captions double as sheet keys: edits, renames and deletes find
 * the sheet by the tab's current text, so a caption and its sheet name must change together.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace Jotter
{
    class MainForm : Form
    {
        /// <summary>
        /// The folder in this path may not exist yet; it is created only when the form closes.
        /// </summary>
        static string FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jotter", "sheets.dat");
        SheetHolder Holder = SheetHolder.Load(FileName);
        TabControl Tabs = new TabControl();

        public MainForm()
        {
            Text = "Jotter";
            Width = 500;
            Height = 400;
            Tabs.Dock = DockStyle.Fill;
            MenuStrip menu = new MenuStrip();
            menu.Items.Add("New sheet", null, NewSheet);
            menu.Items.Add("Rename sheet", null, RenameSheet);
            menu.Items.Add("Delete sheet", null, DelSheet);
            Controls.Add(Tabs);
            Controls.Add(menu);

            // An empty holder gets one default-named sheet, so the window opens with at least one
            // tab.
            if (Holder.Sheets.Count == 0)
                Holder.AddSheet(Holder.NextDefaultSheetName());
            // Passing the current tab count appends each tab, so tab order matches sheet order.
            foreach (Sheet s in Holder.Sheets)
                AddTab(Tabs.TabCount, s.Name);
        }
        void AddTab(int Index, string Name)
        {
            TabPage page = new TabPage(Name);
            TextBox box = new TextBox();
            box.Multiline = true;
            box.Dock = DockStyle.Fill;
            box.Text = Holder.GetSheet(Name);
            // The handler reads page.Text when the edit happens, not the name passed in here, so
            // text still reaches the right sheet after a rename.
            box.TextChanged += delegate { Holder.SetSheet(page.Text, box.Text); };
            page.Controls.Add(box);
            Tabs.TabPages.Insert(Index, page);
        }
        void NewSheet(object Sender, EventArgs E)
        {
            // With no tab selected, SelectedIndex is -1 and the sheet goes to position 0;
            // otherwise it goes right after the selected tab.
            int index = Tabs.SelectedIndex + 1;
            string name = Holder.NextDefaultSheetName();
            Holder.AddSheet(index, name);
            AddTab(index, name);
            Tabs.SelectedIndex = index;
        }
        void RenameSheet(object Sender, EventArgs E)
        {
            TabPage page = Tabs.SelectedTab;
            if (page == null)
                return;
            // InputBox returns an empty string on Cancel, which the next check treats as no
            // change.
            string name = Interaction.InputBox("New name:", "Rename sheet", page.Text);
            if (name == "")
                return;
            // The holder is renamed first, so if it throws on a taken name the caption keeps its
            // old text.
            Holder.RenameSheet(page.Text, name);
            page.Text = name;
        }
        void DelSheet(object Sender, EventArgs E)
        {
            Holder.DelSheet(Tabs.SelectedTab?.Text);
            Tabs.TabPages.Remove(Tabs.SelectedTab);
            Tabs.SelectedTab?.Show();
        }
        protected override void OnFormClosed(FormClosedEventArgs E)
        {
            // The folder is created here because the save file may never have been written before.
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            Holder.Save(FileName);
        }
    }
}
