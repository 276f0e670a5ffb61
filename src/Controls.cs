using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>Shows the link to a job output of its DataType and lists the outputs to choose from.</summary>
    public class LinkControls : ComboBox
    {
        public DataType DataType { get; set; } = DataType.HImage;
    }

    public class ComboBoxEx : ComboBox
    {
        public string TextStr
        {
            get => Text;
            set => Text = value;
        }
    }
}
