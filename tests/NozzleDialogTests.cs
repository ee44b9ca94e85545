/*
 * Drives the 接管设置 control and the frmJieGuan dialog through their buttons. Each dialog that the
 * next click opens is answered by the handlers passed to AnswerDialogs, in the order given.
 * Results are read both from the lvJieGuan cells and from GetJieGuan, so the tests check that the
 * two agree after add, edit and delete. They also check that a nozzle refused by CheckJG reopens
 * the dialog until it is accepted or cancelled, and that the dialog refuses a distance that is not
 * a number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using 自定义实体;
using static 大储出图.Tests.Helpers;

namespace 大储出图.Tests
{
    public class NozzleDialogTests
    {
        /// <summary>
        /// Fills every field and presses OK. 用途, size and pressure are fixed, so only the symbol,
        /// position, distance and azimuth differ between calls.
        /// </summary>
        static Action<Form> Enter(string fuhao, string weizhi, string juli, string fangweijiao)
        {
            return dialog =>
            {
                Find<TextBox>(dialog, "txtFuHao").Text = fuhao;
                Find<TextBox>(dialog, "txtYongTu").Text = "进油口";
                Find<TextBox>(dialog, "txtGongChengChiCun").Text = "100";
                Find<TextBox>(dialog, "txtGongChengYaLi").Text = "1.6";
                Find<ComboBox>(dialog, "cboWeiZhi").Text = weizhi;
                Find<TextBox>(dialog, "txtJuLi").Text = juli;
                Find<TextBox>(dialog, "txtFangWeiJiao").Text = fangweijiao;
                Click(dialog, "btnOK");
            };
        }

        static readonly Action<Form> Cancel = dialog => Click(dialog, "btnCancel");
        /// <summary>
        /// Answers a confirming box with OK, as after a refused nozzle or before a delete.
        /// </summary>
        static readonly Action<Form> Confirm = box => box.DialogResult = DialogResult.OK;

        static 接管设置 Shown(out ListView list)
        {
            Form form = new Form();
            接管设置 control = new 接管设置();
            form.Controls.Add(control);
            form.Show();
            list = Find<ListView>(control, "lvJieGuan");
            return control;
        }

        static string[] Cells(ListViewItem item)
        {
            return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        [Fact]
        public void AddEditAndDeleteNozzles()
        {
            ListView list;
            接管设置 control = Shown(out list);
            AnswerDialogs(Enter("N1", "罐壁", "500", "90"));
            Click(control, "btnJGAdd");
            AnswerDialogs(Enter("N2", "罐顶", "3000", "45"));
            Click(control, "btnJGAdd");
            // The distance goes into a column chosen by position: N1 at 罐壁 shows 500 in the sixth
            // cell and leaves the seventh empty, while N2 at 罐顶 leaves the sixth empty and shows
            // 3000 in the seventh.
            Assert.Equal(new[] { "N1", "进油口", "100", "1.6", "罐壁", "500", "", "90" }, Cells(list.Items[0]));
            Assert.Equal(new[] { "N2", "进油口", "100", "1.6", "罐顶", "", "3000", "45" }, Cells(list.Items[1]));
            Assert.Equal(new[] { "N1", "N2" }, control.GetJieGuan().Select(g => g.符号));

            list.Items[0].Selected = true;
            AnswerDialogs(Enter("N3", "罐顶", "2000", "30"));
            Click(control, "btnJGEdit");
            Assert.Equal(new[] { "N3", "进油口", "100", "1.6", "罐顶", "", "2000", "30" }, Cells(list.Items[0]));
            // Editing replaces the nozzle at the selected index, so both the list row and
            // GetJieGuan()[0] carry the new distance.
            Assert.Equal(2000, control.GetJieGuan()[0].距离);

            list.Items[1].Selected = true;
            AnswerDialogs(Confirm);
            Click(control, "btnJGDel");
            Assert.Equal(new[] { "N3" }, control.GetJieGuan().Select(g => g.符号));
        }

        [Fact]
        public void RejectedNozzleGoesBackToTheDialogAndCancelAddsNothing()
        {
            ListView list;
            接管设置 control = Shown(out list);
            List<double> judged = new List<double>();
            control.CheckJG += delegate (管口 jieguan, ref bool vaild)
            {
                judged.Add(jieguan.方位角);
                // Refuses any azimuth of 90, so the first entry fails and the second, 95, is kept.
                vaild = jieguan.方位角 != 90;
            };
            // Three answers: the refused entry, the box that reports the refusal, then the
            // corrected entry in the reopened dialog.
            AnswerDialogs(Enter("N1", "罐壁", "500", "90"), Confirm, Enter("N1", "罐壁", "500", "95"));
            Click(control, "btnJGAdd");
            Assert.Equal(new double[] { 90, 95 }, judged);
            Assert.Equal("95", list.Items[0].SubItems[7].Text);

            AnswerDialogs(Enter("N2", "罐壁", "500", "90"), Confirm, Cancel);
            Click(control, "btnJGAdd");
            // Only N1 from the first add remains, because cancelling after a refusal adds nothing.
            Assert.Single(control.GetJieGuan());
        }

        [Fact]
        public void DialogRefusesANonNumberAndKeepsTheSetNozzleOnCancel()
        {
            管口 original = new 管口 { 符号 = "N1", 距离 = 500 };
            using (frmJieGuan dialog = new frmJieGuan())
            {
                dialog.管口 = original;
                bool refused = false, stayedOpen = false;
                AnswerDialogs(d =>
                {
                    Find<TextBox>(d, "txtJuLi").Text = "abc";
                    // Registered before OK is clicked, so the box raised for "abc" is answered and
                    // recorded while the dialog stays open.
                    AnswerDialogs(box => { refused = true; box.DialogResult = DialogResult.OK; });
                    Click(d, "btnOK");
                    stayedOpen = d.Visible;
                    Click(d, "btnCancel");
                });
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                Assert.True(refused);
                Assert.True(stayedOpen);
                // Cancel leaves the nozzle set before showing untouched: it is the same object,
                // and its distance is still 500.
                Assert.Same(original, dialog.管口);
                Assert.Equal(500, original.距离);
            }
        }
    }
}
