/*
 * Edits the shape-matching tool held in Tag. On load it offers the job's image outputs as input
 * links, copies the tool's options into the controls and hooks its model-list refresh onto
 * FindModels; after that, each control writes back to the tool at once. Buttons add, remove and
 * edit Models entries, and one runs the tool alone.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using HalconDotNet;

namespace ZenviNo
{
    /// <summary>The dialog of the shape-matching tool (its Tag): the input link, the models, the run options and the results.</summary>
    public partial class UI_FindModels : Form
    {
        /// <summary>
        /// Overwritten by each new dialog, so it names the last one constructed.
        /// </summary>
        public static UI_FindModels Instance;

        public UI_FindModels()
        {
            InitializeComponent();
            Instance = this;
        }

        /// <summary>
        /// Cast on every access, so Tag must hold a FindModels before the form loads; otherwise
        /// each handler throws, and only those with try blocks log it.
        /// </summary>
        FindModels tool => (FindModels)Tag;

        void ShowModels()
        {
            // Rebuilds the list from the tool and keeps the old selection clamped to the new end:
            // with three models and the third selected, removing one gives Min(2, 1) = 1; an empty
            // list gives -1, no selection.
            int index = listBox1.SelectedIndex;
            listBox1.Items.Clear();
            listBox1.Items.AddRange(tool.Listmodels.Select(m => (object)m.Modelname).ToArray());
            listBox1.SelectedIndex = Math.Min(index, listBox1.Items.Count - 1);
        }

        /// <summary>The dialog of the selected model entry, which UI_SetModels edits.</summary>
        internal UI_SetModels SetModelsForm()
        {
            // One-based: list index 0 gives Selectindex 1, and no selection gives 0.
            tool.Selectindex = listBox1.SelectedIndex + 1;
            return new UI_SetModels { Tag = tool };
        }

        private void UI_FindModels_Load(object sender, EventArgs e)
        {
            try
            {
                // A static delegate, so only the dialog loaded last refreshes when it is called.
                FindModels.Changename = ShowModels;
                // Only image outputs are offered, in the current language, the same way Cthread
                // compares them.
                linkControls1.Items.AddRange(tool.GetJob().OutPutParams.Where(p => p.Value is HImage).Select(p => (object)Machine.TranslationStr(p.Key)).ToArray());
                linkControls1.Text = tool.Linkstring;
                checkBox1.Checked = tool.showTemplate;
                checkBox2.Checked = tool.showCross;
                checkBox3.Checked = tool.showFeature;
                checkBox4.Checked = tool.showIndex;
                checkBox5.Checked = tool.showSearchRegion;
                checkBox6.Checked = tool.VectorRow;
                comboBox1.SelectedIndex = (int)tool.sortMode;
                // Setting a value outside a control's range (0 to 10000, 1 to 100, -10000 to
                // 10000) throws, so the rest of the load is skipped and the error is logged.
                numericUpDown1.Value = tool.spanPixelNum;
                numericUpDown2.Value = tool.matchNum;
                numericUpDown3.Value = tool.RowValue;
                numericUpDown4.Value = tool.ColValue;
                ShowModels();
                tool.GETIMAGE();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void linkControls1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                tool.Linkstring = linkControls1.Text;
                tool.GETIMAGE();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // The new model gets the current count as its number and the tool's standardImage,
                // and it is then selected.
                tool.Listmodels.Add(new Models(tool.Listmodels.Count, tool.standardImage));
                ShowModels();
                listBox1.SelectedIndex = tool.Listmodels.Count - 1;
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, RemoveAt(-1) throws and is logged, and the list stays
                // unchanged.
                tool.Listmodels.RemoveAt(listBox1.SelectedIndex);
                tool.Structuremodels();
                ShowModels();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            try
            {
                if (listBox1.SelectedIndex >= 0)
                    SetModelsForm().ShowDialog(this);
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                // The flag marks a standalone run only while ExeModule runs; a job run sets
                // Solution.starfrom instead.
                tool.Operatoolrun = true;
                tool.ExeModule();
                tool.Operatoolrun = false;
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void dgv_matchResult_CellClick(object sender, DataGridViewCellEventArgs e) => tool.ClickResultDgv(e);

        private void checkBox1_CheckedChanged(object sender, EventArgs e) => tool.showTemplate = checkBox1.Checked;

        private void checkBox2_CheckedChanged(object sender, EventArgs e) => tool.showCross = checkBox2.Checked;

        private void checkBox3_CheckedChanged(object sender, EventArgs e) => tool.showFeature = checkBox3.Checked;

        private void checkBox4_CheckedChanged(object sender, EventArgs e) => tool.showIndex = checkBox4.Checked;

        private void checkBox5_CheckedChanged(object sender, EventArgs e) => tool.showSearchRegion = checkBox5.Checked;

        private void checkBox6_CheckedChanged(object sender, EventArgs e) => tool.VectorRow = checkBox6.Checked;

        /// <summary>
        /// The cast relies on the items X and Score being in the enum's order.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) => tool.sortMode = (SortMode)comboBox1.SelectedIndex;

        /// <summary>
        /// These handlers write straight to the tool on every change without running it.
        /// </summary>
        private void numericUpDown1_ValueChanged(object sender, EventArgs e) => tool.spanPixelNum = (int)numericUpDown1.Value;

        private void numericUpDown2_ValueChanged(object sender, EventArgs e) => tool.matchNum = (int)numericUpDown2.Value;

        private void numericUpDown3_ValueChanged(object sender, EventArgs e) => tool.RowValue = (int)numericUpDown3.Value;

        private void numericUpDown4_ValueChanged(object sender, EventArgs e) => tool.ColValue = (int)numericUpDown4.Value;
    }
}
