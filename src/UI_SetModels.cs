/*
 * Edits one model entry of a FindModels tool that the caller passes in Tag, which must be set
 * before the dialog loads because every handler reads the tool from it. Load fills the property
 * grid, the mask check box and the image window from the entry, and the buttons, radio buttons and
 * combo box hand their work to the tool. Exceptions from loading, renaming and mask switching are
 * logged through Log.SaveError instead of closing the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ViewWindow.Model;

namespace ZenviNo
{
    /// <summary>The dialog of one model entry of the tool (its Tag), the entry FindModels.Selectindex names.</summary>
    public partial class UI_SetModels : Form
    {
        /// <summary>
        /// Set by each construction, so it names the newest dialog; nothing in this class clears it
        /// when a dialog closes.
        /// </summary>
        public static UI_SetModels Instance;

        /// <summary>The search ROIs of the entry, the same list the entry holds.</summary>
        public List<ROI> regions;

        public UI_SetModels()
        {
            InitializeComponent();
            Instance = this;
        }

        /// <summary>
        /// Cast again on each use: a Tag of another type throws InvalidCastException, and a null
        /// Tag fails on the first member access.
        /// </summary>
        FindModels tool => (FindModels)Tag;

        private void UI_SetModels_Load(object sender, EventArgs e)
        {
            try
            {
                // Selectindex counts from 1, so Selectindex 1 reads the first entry; if this line
                // throws, the exception is logged and the dialog stays empty.
                Models model = tool.Listmodels[tool.Selectindex - 1];
                propertyGrid1.SelectedObject = model;
                checkBox1.Checked = tool.OpendModel;
                regions = model.L_regions;
                hWindow_Final1.HobjectToHimage(tool.standardImage);
                hWindow_Final1.viewWindow.displayROI(model.M_regions);
                hWindow_Final1.viewWindow.displayROI(model.L_regions);
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            try
            {
                // Only a change to the Modelname property raises Changename, and with no
                // subscriber the null-conditional call does nothing.
                if (e.ChangedItem.PropertyDescriptor.Name == "Modelname")
                    FindModels.Changename?.Invoke();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void button1_Click(object sender, EventArgs e) => tool.DrawRegion();

        private void button2_Click(object sender, EventArgs e)
        {
            // Structuremodels runs after the tool has created its model, and after a reset at
            // button4 as well.
            tool.CreateAndShow();
            tool.Structuremodels();
        }

        private void button3_Click(object sender, EventArgs e) => tool.DrawMaskRegion();

        private void button4_Click(object sender, EventArgs e)
        {
            tool.ResetTool();
            tool.Structuremodels();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e) => tool.OpendModel = checkBox1.Checked;

        /// <summary>radioButton2 paints and radioButton3 erases the mask in BrushMask's loop; radioButton1 ends it.</summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Moving the choice raises CheckedChanged on both the button that loses it and the
                // one that gains it; returning on the unchecked one handles each switch once.
                if (!((RadioButton)sender).Checked)
                    return;
                // True for radioButton2 and radioButton3, false for radioButton1, so choosing
                // radioButton1 only clears the flag.
                tool.drawMode = sender != radioButton1;
                // The sender is passed on so BrushMask can tell painting from erasing.
                if (tool.drawMode)
                    tool.BrushMask(sender);
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Any index change redraws the search region, including one set from code.
        /// </summary>
        private void cbx_searchRegionType_SelectedIndexChanged(object sender, EventArgs e) => tool.DrawSearchRegion();
    }
}
