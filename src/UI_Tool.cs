/*
 * Runs the main window over the static job list Solution.Jobs. The constructor fills the tool box
 * with every concrete ToolBase subclass grouped by its Category attribute and starts with a single
 * job. The job tree lists jobs by name, and the selected node is turned back into a job by name on
 * each use, so job names must differ. A double-click in the tool box adds a new tool to the
 * selected job and opens its dialog, while a double-click in the job's tool list opens the dialog
 * of that tool. Solutions are saved and loaded as the whole job list through BinaryFormatter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using HalconDotNet;

namespace ZenviNo
{
    /// <summary>The main window: the jobs, the tool box, the job's tools, its image window and the output log.</summary>
    public partial class UI_Tool : Form
    {
        public static UI_Tool M_instance;

        public UI_Tool()
        {
            InitializeComponent();
            M_instance = this;
            foreach (Type type in typeof(ToolBase).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(ToolBase)) && !t.IsAbstract))
            {
                // Each concrete tool class needs both Category and DisplayName attributes; a
                // missing one gives null and a NullReferenceException here, outside any try, so
                // the window is not created.
                string category = ((CategoryAttribute)Attribute.GetCustomAttribute(type, typeof(CategoryAttribute))).Category;
                string name = ((DisplayNameAttribute)Attribute.GetCustomAttribute(type, typeof(DisplayNameAttribute))).DisplayName;
                // Reuses the category node of the same text, else adds one, so two tools of one
                // category share a node.
                TreeNode node = toolView.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == category) ?? toolView.Nodes.Add(category);
                // The Type in Tag lets the double-click handler tell tool leaves from category
                // nodes, whose Tag stays null.
                node.Nodes.Add(name).Tag = type;
            }
            toolView.ExpandAll();
            // Replaces any job list already in Solution.Jobs.
            Solution.Jobs = new List<Cthread> { new Cthread { jobName = "流程0" } };
            ShowJobs();
        }

        /// <summary>
        /// Read anew on each access; with no selected node this throws NullReferenceException.
        /// </summary>
        internal Cthread SelectedJob => Cthread.FindJobByName(jobView.SelectedNode.Text);

        void ShowJobs()
        {
            jobView.Nodes.Clear();
            foreach (Cthread job in Solution.Jobs)
                jobView.Nodes.Add(job.jobName);
            // Needs at least one job: an empty list makes Nodes[0] throw
            // ArgumentOutOfRangeException.
            jobView.SelectedNode = jobView.Nodes[0];
            ShowJob();
        }

        void ShowJob()
        {
            listBox1.Items.Clear();
            // The list keeps the order of tools, so a list box index is also an index into tools,
            // as the double-click handler relies on.
            listBox1.Items.AddRange(SelectedJob.tools.Select(t => (object)t.ModuleParam.ModuleName).ToArray());
            hwc_imageWindow.HobjectToHimage(SelectedJob.GetOutPutParamByName("图像", DataType.HImage) as HImage);
        }

        /// <summary>The tool's dialog. For a new tool (tool null) the dialog is made first, since the tool's constructor writes to it.</summary>
        internal Form ToolForm(Type type, ToolBase tool = null)
        {
            // The dialog is found by name, so a tool class X needs a form ZenviNo.UI_X; without
            // one Type.GetType gives null and CreateInstance throws, which the caller logs.
            var form = (Form)Activator.CreateInstance(Type.GetType("ZenviNo.UI_" + type.Name));
            if (tool == null)
            {
                // The new tool is added to the job and listed before its dialog opens, so closing
                // the dialog keeps it.
                tool = (ToolBase)Activator.CreateInstance(type);
                SelectedJob.tools.Add(tool);
                ShowJob();
            }
            // Set after the form's constructor has run, so the dialog can reach the tool only from
            // its Load event onward.
            form.Tag = tool;
            return form;
        }

        internal void OpenImage(string fileName)
        {
            var image = new HImage(fileName);
            // Stored as the job's image output, which ShowJob reads back when the job is shown
            // again.
            SelectedJob.OutPutParams["图像"] = image;
            hwc_imageWindow.HobjectToHimage(image);
        }

        internal void SaveSolution(string fileName)
        {
            // File.Create overwrites a file of the same name.
            using (FileStream fs = File.Create(fileName))
                new BinaryFormatter().Serialize(fs, Solution.Jobs);
        }

        internal void OpenSolution(string fileName)
        {
            using (FileStream fs = File.OpenRead(fileName))
                Solution.Jobs = (List<Cthread>)new BinaryFormatter().Deserialize(fs);
            ShowJobs();
        }

        private void jobView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                ShowJob();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void toolView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                // Category nodes carry no Type, so double-clicking them does nothing.
                if (e.Node.Tag is Type type)
                    ToolForm(type).ShowDialog(this);
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected SelectedIndex is -1 and the indexer throws, which is
                // logged.
                ToolBase tool = SelectedJob.tools[listBox1.SelectedIndex];
                ToolForm(tool.GetType(), tool).ShowDialog(this);
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            try
            {
                using (var dialog = new OpenFileDialog { Filter = "图像|*.png;*.bmp;*.jpg" })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        OpenImage(dialog.FileName);
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            try
            {
                using (var dialog = new OpenFileDialog { Filter = "方案|*.sol" })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        OpenSolution(dialog.FileName);
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            try
            {
                using (var dialog = new SaveFileDialog { Filter = "方案|*.sol" })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        SaveSolution(dialog.FileName);
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            try
            {
                // Refreshes the tool list and shows the job's current image before the job runs.
                ShowJob();
                SelectedJob.Run();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Only sets Machine.language; nothing in this class relabels its controls.
        /// </summary>
        private void toolStripMenuItem7_Click(object sender, EventArgs e) => Machine.language = Language.Chinese;

        private void toolStripMenuItem8_Click(object sender, EventArgs e) => Machine.language = Language.English;
    }
}
