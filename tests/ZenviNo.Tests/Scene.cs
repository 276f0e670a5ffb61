using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using Xunit;
using ZenviNo;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenviNo.Tests
{
    /// <summary>Images drawn for the tests, and the program joined as its main window joins it.</summary>
    static class Scene
    {
        /// <summary>A shape (L with a hole, l without, T a triangle) drawn light on a dark 640×480 image, centred at (row, col), turned counterclockwise by deg.</summary>
        internal static string Image(params (char shape, float row, float col, float deg, float scale)[] shapes)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            using (var bmp = new Bitmap(640, 480))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.FromArgb(40, 40, 40));
                g.SmoothingMode = SmoothingMode.AntiAlias;
                foreach (var s in shapes)
                {
                    g.ResetTransform();
                    g.TranslateTransform(s.col, s.row);
                    g.RotateTransform(-s.deg);
                    g.ScaleTransform(s.scale, s.scale);
                    if (char.ToUpper(s.shape) == 'L')
                        g.FillPolygon(Brushes.White, new[] { new PointF(-60, -40), new PointF(60, -40), new PointF(60, 0), new PointF(0, 0), new PointF(0, 40), new PointF(-60, 40) });
                    if (s.shape == 'L')
                        g.FillEllipse(Brushes.Black, 20, -30, 25, 25);
                    if (s.shape == 'T')
                        g.FillPolygon(Brushes.White, new[] { new PointF(-50, 45), new PointF(55, 45), new PointF(-20, -45) });
                }
                bmp.Save(path);
            }
            return path;
        }

        /// <summary>The main window with an image opened into its job, and a new 形状匹配 tool added with its dialog shown.</summary>
        internal static (UI_Tool main, FindModels tool, UI_FindModels dialog) AddTool(string image)
        {
            var main = new UI_Tool();
            main.OpenImage(image);
            var dialog = (UI_FindModels)main.ToolForm(typeof(FindModels));
            dialog.Show();
            return (main, (FindModels)dialog.Tag, dialog);
        }

        /// <summary>Adds a model entry, opens its dialog, draws the model region and creates the template.</summary>
        internal static UI_SetModels Teach(UI_FindModels dialog)
        {
            dialog.button1.PerformClick();
            UI_SetModels set = dialog.SetModelsForm();
            set.Show();
            set.button1.PerformClick();
            set.button2.PerformClick();
            return set;
        }

        internal static object Output(this FindModels tool, string name) => tool.GetJob().GetOutPutParamByName(tool.ModuleParam.ModuleName + "." + name, DataType.Double);

        internal static string Log => UI_Out.M_instance.richTextBox1.Text;
    }
}
