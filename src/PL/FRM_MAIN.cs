/*
 * The window builds all its controls in code and loads the branch and month lists from the
 * database in its constructor, so creating it needs the database to be reachable. Each report
 * button runs one query through ReportButton and binds the returned DataTable to the grid,
 * replacing the previous result. The rename button writes through CLS_SALER and then reloads the
 * branches.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DASHBOED.BL;

namespace DASHBOED.PL
{
    /// <summary>
    /// The main window: branch and month pickers, a date range, one button for each report and the
    /// meal list, a rename of the chosen branch, and a grid with the last result.
    /// </summary>
    class FRM_MAIN : Form
    {
        CLS_SALER saler = new CLS_SALER();
        Login login = new Login();
        internal ComboBox cmbBranch = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
        internal ComboBox cmbMonth = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
        DateTimePicker dtFrom = new DateTimePicker { Width = 200 };
        DateTimePicker dtTo = new DateTimePicker { Width = 200 };
        TextBox txtName = new TextBox { Width = 150 };
        internal DataGridView dgv = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };
        internal FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };

        public FRM_MAIN()
        {
            Text = "DASHBOED";
            Width = 1000;
            Height = 600;
            bar.Controls.AddRange(new Control[] { cmbBranch, dtFrom, dtTo, cmbMonth });
            // Each lambda reads Branch and the pickers when the button is clicked, not when it is
            // created, so the query gets the current choices.
            ReportButton("Tatbek", () => saler.Tatbek(Branch, dtFrom.Value, dtTo.Value));
            ReportButton("Tatbek1", () => saler.Tatbek1(Branch, dtFrom.Value, dtTo.Value));
            ReportButton("talef", () => saler.talef(Branch, dtFrom.Value, dtTo.Value));
            ReportButton("easha", () => saler.easha(Branch, dtFrom.Value, dtTo.Value));
            ReportButton("easha1", () => saler.easha1(Branch, dtFrom.Value, dtTo.Value));
            ReportButton("INVT", () => saler.INVT(Branch, dtFrom.Value, dtTo.Value));
            ReportButton("Cat_g", () => saler.Cat_g(Branch, dtFrom.Value, dtTo.Value));
            ReportButton("Cat_g1", () => saler.Cat_g1(Branch, dtFrom.Value, dtTo.Value));
            ReportButton("alldt", () => saler.alldt(dtFrom.Value, dtTo.Value));
            // An empty month list leaves SelectedValue null, which Convert.ToInt32 turns into 0.
            // Branch likewise gives 0 when no branch is chosen.
            ReportButton("allt1", () => saler.allt1(Convert.ToInt32(cmbMonth.SelectedValue)));
            ReportButton("SER_FAR", login.SER_FAR);
            bar.Controls.Add(txtName);
            Button rename = new Button { Text = "update", AutoSize = true };
            // Reloading the branches makes the combo show the new name.
            rename.Click += (s, e) => { saler.update(txtName.Text, Branch); FillBranches(); };
            bar.Controls.Add(rename);
            // The grid is added before the bar because docking is laid out from the last control
            // added. The bar takes the top strip first and the grid fills the rest; in the other
            // order the grid would fill the whole form, under the bar.
            Controls.Add(dgv);
            Controls.Add(bar);
            FillBranches();
            cmbMonth.DisplayMember = "name_mo";
            cmbMonth.ValueMember = "id";
            cmbMonth.DataSource = saler.Month();
        }

        int Branch
        {
            get { return Convert.ToInt32(cmbBranch.SelectedValue); }
        }

        void ReportButton(string name, Func<DataTable> job)
        {
            Button button = new Button { Text = name, AutoSize = true };
            button.Click += (s, e) => dgv.DataSource = job();
            bar.Controls.Add(button);
        }

        void FillBranches()
        {
            cmbBranch.DisplayMember = "Name";
            cmbBranch.ValueMember = "BranchId";
            cmbBranch.DataSource = saler.Branch();
        }
    }
}
