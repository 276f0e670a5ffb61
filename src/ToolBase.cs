using System;
using System.ComponentModel;
using System.Linq;

namespace ZenviNo
{
    [Serializable]
    public class ModuleParam
    {
        /// <summary>Unique in its job, such as 形状匹配0.</summary>
        public string ModuleName;

        public int ProjectID;

        public string tooltype;
    }

    /// <summary>
    /// An inspection step of a job. Its job and ModuleParam are taken from the job selected in the
    /// main window, before the constructor of the derived tool runs.
    /// </summary>
    [Serializable]
    public abstract class ToolBase
    {
        public bool RunStatic;

        /// <summary>True while the tool runs alone from its own dialog.</summary>
        public bool Operatoolrun;

        public string jobName;

        public ModuleParam ModuleParam = new ModuleParam();

        protected ToolBase()
        {
            try
            {
                Cthread job = Cthread.FindJobByName(UI_Tool.M_instance.jobView.SelectedNode.Text);
                string name = ((DisplayNameAttribute)Attribute.GetCustomAttribute(GetType(), typeof(DisplayNameAttribute))).DisplayName;
                int i = 0;
                while (job.tools.Any(t => t.ModuleParam.ModuleName == name + i))
                    i++;
                jobName = job.jobName;
                ModuleParam.ModuleName = name + i;
                ModuleParam.ProjectID = Solution.Jobs.IndexOf(job);
                ModuleParam.tooltype = GetType().Name;
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        public abstract bool ExeModule();

        public abstract bool Clearmemory();

        public Cthread GetJob() => Cthread.FindJobByName(jobName);

        /// <summary>Stores an output in the tool's job under "ModuleName.name", where a link finds it.</summary>
        public void AddOutPutParam(string name, string type, object value) => GetJob().OutPutParams[ModuleParam.ModuleName + "." + name] = value;

        /// <summary>The main window, which holds the job's image window.</summary>
        public UI_Tool GetImageWindowControl() => UI_Tool.M_instance;

        public void SetColor(string jobName, string color) => GetImageWindowControl().hwc_imageWindow.getHWindowControl().HalconWindow.SetColor(color);
    }
}
