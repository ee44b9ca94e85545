/*
 * Edits one nozzle (管口) in a fixed-size dialog whose eleven label-and-field rows follow the
 * nozzle's eleven properties in the same order. The 管口 setter copies each property into its box,
 * turning 距离 and 方位角 into text. 确定 parses those two back to double and, only if both parse, builds
 * a nozzle from every field and sets DialogResult to OK. 取消 and Esc close with Cancel and leave
 * the held nozzle as it was. A caller sets 管口, shows the dialog modally and reads 管口 back only on
 * OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using 自定义实体;

namespace 大储出图
{
    /// <summary>
    /// Dialog that adds or edits one nozzle. Setting 管口 fills the fields; after 确定, 管口 is a
    /// new nozzle as entered, so the one that was set stays as it was.
    /// </summary>
    public class frmJieGuan : Form
    {
        private IContainer components;
        private 管口 guankou;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private TextBox txtFuHao;
        private TextBox txtYongTu;
        private TextBox txtGongChengChiCun;
        private TextBox txtGongChengYaLi;
        private TextBox txtLianJieBiaoZhun;
        private TextBox txtFaLanXingShi;
        private TextBox txtLianJieMianXingShi;
        private TextBox txtZhongXinXian;
        private ComboBox cboWeiZhi;
        private TextBox txtJuLi;
        private TextBox txtFangWeiJiao;
        private Button btnOK;
        private Button btnCancel;

        public frmJieGuan()
        {
            InitializeComponent();
        }

        public 管口 管口
        {
            get { return guankou; }
            // A null value throws at value.符号, after guankou has already taken the null.
            set
            {
                guankou = value;
                txtFuHao.Text = value.符号;
                txtYongTu.Text = value.用途;
                txtGongChengChiCun.Text = value.公称尺寸;
                txtGongChengYaLi.Text = value.公称压力;
                txtLianJieBiaoZhun.Text = value.连接标准;
                txtFaLanXingShi.Text = value.法兰型式;
                txtLianJieMianXingShi.Text = value.连接面型式;
                txtZhongXinXian.Text = value.中心线;
                cboWeiZhi.Text = value.位置;
                // ToString here and TryParse in btnOK_Click both use the current culture, so a
                // shown value such as 12.5 parses back unchanged.
                txtJuLi.Text = value.距离.ToString();
                txtFangWeiJiao.Text = value.方位角.ToString();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            double juli, fangweijiao;
            // An empty or non-numeric box keeps the dialog open, because DialogResult is not set
            // and guankou keeps its previous value.
            if (!double.TryParse(txtJuLi.Text, out juli) || !double.TryParse(txtFangWeiJiao.Text, out fangweijiao))
            {
                MessageBox.Show("距离和方位角必须是数字。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            guankou = new 管口();
            guankou.符号 = txtFuHao.Text;
            guankou.用途 = txtYongTu.Text;
            guankou.公称尺寸 = txtGongChengChiCun.Text;
            guankou.公称压力 = txtGongChengYaLi.Text;
            guankou.连接标准 = txtLianJieBiaoZhun.Text;
            guankou.法兰型式 = txtFaLanXingShi.Text;
            guankou.连接面型式 = txtLianJieMianXingShi.Text;
            guankou.中心线 = txtZhongXinXian.Text;
            guankou.位置 = cboWeiZhi.Text;
            guankou.距离 = juli;
            guankou.方位角 = fangweijiao;
            // btnOK has no DialogResult of its own, so only this assignment closes the modal
            // dialog with OK.
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// One loop places every row, so labels, captions and fields must stay in matching order.
        /// Row i sits at y = 12 + 27i with TabIndex i, and its label sits 3 px lower to line up the
        /// text. The last row, 方位角, lands at y = 282, above the buttons at 312, which take tab
        /// indexes 11 and 12.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.txtFuHao = new TextBox();
            this.txtYongTu = new TextBox();
            this.txtGongChengChiCun = new TextBox();
            this.txtGongChengYaLi = new TextBox();
            this.txtLianJieBiaoZhun = new TextBox();
            this.txtFaLanXingShi = new TextBox();
            this.txtLianJieMianXingShi = new TextBox();
            this.txtZhongXinXian = new TextBox();
            this.cboWeiZhi = new ComboBox();
            this.txtJuLi = new TextBox();
            this.txtFangWeiJiao = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            Label[] labels = { label1, label2, label3, label4, label5, label6, label7, label8, label9, label10, label11 };
            string[] captions = { "符号", "用途", "公称尺寸", "公称压力", "连接标准", "法兰型式", "连接面型式", "中心线", "位置", "距离", "方位角" };
            Control[] fields = { txtFuHao, txtYongTu, txtGongChengChiCun, txtGongChengYaLi, txtLianJieBiaoZhun, txtFaLanXingShi,
                txtLianJieMianXingShi, txtZhongXinXian, cboWeiZhi, txtJuLi, txtFangWeiJiao };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = new Point(12, 15 + i * 27);
                labels[i].Name = "label" + (i + 1).ToString();
                labels[i].Text = captions[i];
                fields[i].Location = new Point(90, 12 + i * 27);
                fields[i].Size = new Size(180, 21);
                fields[i].TabIndex = i;
                this.Controls.Add(labels[i]);
                this.Controls.Add(fields[i]);
            }
            this.txtFuHao.Name = "txtFuHao";
            this.txtYongTu.Name = "txtYongTu";
            this.txtGongChengChiCun.Name = "txtGongChengChiCun";
            this.txtGongChengYaLi.Name = "txtGongChengYaLi";
            this.txtLianJieBiaoZhun.Name = "txtLianJieBiaoZhun";
            this.txtFaLanXingShi.Name = "txtFaLanXingShi";
            this.txtLianJieMianXingShi.Name = "txtLianJieMianXingShi";
            this.txtZhongXinXian.Name = "txtZhongXinXian";
            // 
            // cboWeiZhi
            // 
            this.cboWeiZhi.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboWeiZhi.Items.AddRange(new object[] { "罐壁", "罐顶" });
            this.cboWeiZhi.Name = "cboWeiZhi";
            this.txtJuLi.Name = "txtJuLi";
            this.txtFangWeiJiao.Name = "txtFangWeiJiao";
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(114, 312);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(195, 312);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmJieGuan
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(284, 347);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmJieGuan";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "接管";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
