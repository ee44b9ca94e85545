/*
 * Keeps a list of 管口 objects in a details ListView, one row per object, with the object held in
 * the row's Tag. InitGrid fills the rows and GetJieGuan reads the Tags back, so the rows are the
 * control's only store. Add and edit open a frmJieGuan dialog and then raise CheckJG; while the
 * entry is rejected, the dialog reopens until the entry passes or is cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using 自定义实体;

namespace 大储出图
{
    public class 接管设置 : UserControl
    {
        private IContainer components;
        private ListView lvJieGuan;
        private Button btnJGAdd;
        private Button btnJGEdit;
        private Button btnJGDel;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;

        public 接管设置()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Handlers may set Vaild to false to reject the 管口. Callers reset it to true before each
        /// raise, so with no handler every entry is accepted.
        /// </summary>
        public delegate void CheckJieGuanVaild(管口 jieguan, ref bool Vaild);

        public event CheckJieGuanVaild CheckJG;

        /// <summary>
        /// Clears the rows first, so a second call replaces the rows rather than appending.
        /// </summary>
        public void InitGrid(List<管口> guankouzu)
        {
            lvJieGuan.Items.Clear();
            foreach (管口 gk in guankouzu)
            {
               
                AddListViewItem(gk);
            }
        }

        /// <summary>
        /// Returns a new list in row order, built from each row's Tag.
        /// </summary>
        public List<管口> GetJieGuan()
        {
            List<管口> guankouzu = new List<管口>();
            foreach (ListViewItem item in lvJieGuan.Items)
            {
                guankouzu.Add(item.Tag as 管口);
            }
            return guankouzu;
        }

        /// <summary>
        /// Builds eight cells, one per column header. 距离 goes in the sixth cell when 位置 is "罐壁" and
        /// in the seventh otherwise, and the other cell stays blank. For example, "罐壁" with 距离 1200
        /// gives "1200" then "".
        /// </summary>
        ListViewItem AddListViewItem(管口 gk)
        {
            ListViewItem item=lvJieGuan.Items.Add(gk.符号);
            item.Tag = gk;
            item.SubItems.Add(gk.用途);
            item.SubItems.Add(gk.公称尺寸);
            item.SubItems.Add(gk.公称压力);
            item.SubItems.Add(gk.位置);
            if (gk.位置 == "罐壁")
            {
                item.SubItems.Add(gk.距离.ToString());
                item.SubItems.Add("");
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add(gk.距离.ToString());
            }
            item.SubItems.Add(gk.方位角.ToString());
            return item;
        }

        /// <summary>
        /// Rewrites cells 0 to 7 in place, so the item must have the eight cells made by
        /// AddListViewItem. The 距离 split matches the add rule.
        /// </summary>
        void EditListViewItem(ListViewItem Item, 管口 gk)
        {
            Item.Tag = gk;
            Item.SubItems[0].Text = gk.符号;
            Item.SubItems[1].Text = gk.用途;
            Item.SubItems[2].Text = gk.公称尺寸;
            Item.SubItems[3].Text = gk.公称压力;
            Item.SubItems[4].Text = gk.位置;
            if (gk.位置 == "罐壁")
            {
                Item.SubItems[5].Text = gk.距离.ToString();
                Item.SubItems[6].Text = "";
            }
            else
            {
                Item.SubItems[5].Text = "";
                Item.SubItems[6].Text = gk.距离.ToString();
            }
            Item.SubItems[7].Text = gk.方位角.ToString();
        }
        /// <summary>
        /// A row is added only after the first dialog returns OK and CheckJG accepts the entry.
        /// Cancelling any reopened dialog discards the entry.
        /// </summary>
        private void btnJGAdd_Click(object sender, EventArgs e)
        {
            frmJieGuan fjg = new frmJieGuan();
            fjg.管口 = new 管口();
            if (fjg.ShowDialog() == DialogResult.OK)
            {
                bool Vaild = true;
                while (true)
                {
                    // Reset on each pass so that a rejection from the previous pass does not carry
                    // over.
                    Vaild = true;
                    if (CheckJG != null)
                        CheckJG(fjg.管口, ref Vaild);
                    if (!Vaild)
                    {
                        MessageBox.Show("接管在焊缝位置，请修改方位角。","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
                        // The reopened dialog starts from the rejected 管口, so the user corrects it
                        // instead of starting from a blank entry.
                        frmJieGuan ff = new frmJieGuan();
                        ff.管口 = fjg.管口;
                        if (ff.ShowDialog() != DialogResult.OK)
                        {
                            ff.Dispose();
                            fjg.Dispose();
                            return;
                        }
                        else
                        {
                            fjg.管口 = ff.管口;
                            ff.Dispose();
                        }
                    }
                    else
                    {

                        ListViewItem Item = AddListViewItem(fjg.管口);
                        // Selecting the new row makes it the target of a following edit or delete.
                        Item.Selected = true;
                        break;
                    }
                }
            }
            fjg.Dispose();
        }

        /// <summary>
        /// Works like the add handler, but the dialog starts from the selected row's Tag and an
        /// accepted entry rewrites that row.
        /// </summary>
        private void btnJGEdit_Click(object sender, EventArgs e)
        {
            if (lvJieGuan.SelectedItems.Count == 0)
                return;
            frmJieGuan fjg = new frmJieGuan();
            fjg.管口 = lvJieGuan.SelectedItems[0].Tag as 管口;
            if (fjg.ShowDialog() == DialogResult.OK)
            {
                bool Vaild = true;
                while (true)
                {
                    Vaild = true;
                    if (CheckJG != null)
                        CheckJG(fjg.管口, ref Vaild);
                    if (!Vaild)
                    {
                        MessageBox.Show("接管在焊缝位置，请修改方位角。","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
                        frmJieGuan ff = new frmJieGuan();
                        ff.管口 = fjg.管口;
                        if (ff.ShowDialog() != DialogResult.OK)
                        {
                            ff.Dispose();
                            fjg.Dispose();
                            return;
                        }
                        else
                        {
                            fjg.管口 = ff.管口;
                            ff.Dispose();
                        }
                    }
                    else
                    {

                        // MultiSelect is off, so index 0 is the only selected row.
                        EditListViewItem(lvJieGuan.SelectedItems[0], fjg.管口);
                        break;
                    }
                }
            }
            fjg.Dispose();
        }

        private void btnJGDel_Click(object sender, EventArgs e)
        {
           
            if (lvJieGuan.SelectedItems.Count == 0)
                return;
            if (MessageBox.Show("你确定要删除此接管吗？", "删除确认", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                lvJieGuan.SelectedItems[0].Remove();
            }
        }

        /// <summary>
        /// Disposes the component container only when disposing is true, then lets the base class
        /// release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The column order set here fixes the cell indices used by AddListViewItem and
        /// EditListViewItem.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvJieGuan = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader7 = new ColumnHeader();
            this.columnHeader8 = new ColumnHeader();
            this.btnJGAdd = new Button();
            this.btnJGEdit = new Button();
            this.btnJGDel = new Button();
            this.SuspendLayout();
            // 
            // lvJieGuan
            // 
            this.lvJieGuan.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvJieGuan.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
            this.lvJieGuan.FullRowSelect = true;
            this.lvJieGuan.HideSelection = false;
            this.lvJieGuan.Location = new Point(3, 3);
            this.lvJieGuan.MultiSelect = false;
            this.lvJieGuan.Name = "lvJieGuan";
            this.lvJieGuan.Size = new Size(463, 287);
            this.lvJieGuan.TabIndex = 0;
            this.lvJieGuan.UseCompatibleStateImageBehavior = false;
            this.lvJieGuan.View = View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "编号";
            this.columnHeader1.Width = 41;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "名称";
            this.columnHeader2.TextAlign = HorizontalAlignment.Center;
            this.columnHeader2.Width = 89;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "DN";
            this.columnHeader3.TextAlign = HorizontalAlignment.Center;
            this.columnHeader3.Width = 49;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "PN";
            this.columnHeader4.TextAlign = HorizontalAlignment.Center;
            this.columnHeader4.Width = 38;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "位置";
            this.columnHeader5.TextAlign = HorizontalAlignment.Center;
            this.columnHeader5.Width = 41;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "标高";
            this.columnHeader6.TextAlign = HorizontalAlignment.Center;
            this.columnHeader6.Width = 54;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "安装圆半径";
            this.columnHeader7.TextAlign = HorizontalAlignment.Center;
            this.columnHeader7.Width = 75;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "方位角";
            this.columnHeader8.TextAlign = HorizontalAlignment.Center;
            this.columnHeader8.Width = 55;
            // 
            // btnJGAdd
            // 
            this.btnJGAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnJGAdd.Location = new Point(229, 296);
            this.btnJGAdd.Name = "btnJGAdd";
            this.btnJGAdd.Size = new Size(75, 23);
            this.btnJGAdd.TabIndex = 1;
            this.btnJGAdd.Text = "增加接管";
            this.btnJGAdd.UseVisualStyleBackColor = true;
            this.btnJGAdd.Click += new EventHandler(this.btnJGAdd_Click);
            // 
            // btnJGEdit
            // 
            this.btnJGEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnJGEdit.Location = new Point(310, 296);
            this.btnJGEdit.Name = "btnJGEdit";
            this.btnJGEdit.Size = new Size(75, 23);
            this.btnJGEdit.TabIndex = 2;
            this.btnJGEdit.Text = "修改接管";
            this.btnJGEdit.UseVisualStyleBackColor = true;
            this.btnJGEdit.Click += new EventHandler(this.btnJGEdit_Click);
            // 
            // btnJGDel
            // 
            this.btnJGDel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnJGDel.Location = new Point(391, 296);
            this.btnJGDel.Name = "btnJGDel";
            this.btnJGDel.Size = new Size(75, 23);
            this.btnJGDel.TabIndex = 3;
            this.btnJGDel.Text = "删除接管";
            this.btnJGDel.UseVisualStyleBackColor = true;
            this.btnJGDel.Click += new EventHandler(this.btnJGDel_Click);
            // 
            // 接管设置
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnJGDel);
            this.Controls.Add(this.btnJGEdit);
            this.Controls.Add(this.btnJGAdd);
            this.Controls.Add(this.lvJieGuan);
            this.Name = "接管设置";
            this.Size = new Size(469, 322);
            this.ResumeLayout(false);
        }

    }
}
