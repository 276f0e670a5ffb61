/*
 * These xUnit tests drive the FindModels shape-matching tool the way a user would. Each test uses
 * the Scene helpers to build a fresh main window around a drawn image, add the tool, and teach
 * templates through the set-models form. It then runs the tool through ExeModule or the dialog
 * buttons and reads the results by name from the job's outputs. The log, Machine.language and
 * UI_FindModels.Instance are static and shared by all tests, which is why the assembly turns off
 * parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HalconDotNet;
using Xunit;
using ZenviNo;

namespace ZenviNo.Tests
{
    public class FindModelsTests
    {
        // The model region that DrawRegion gives by default (rows 100-400, columns 100-600) has its centre at (250, 350).
        static readonly string Taught = Scene.Image(('L', 250, 350, 0, 1));

        [Fact]
        public void AddedToolGetsTheJobsImage()
        {
            // The dialog's link text and the tool's image must both refer to the job's "图像"
            // output, and the first tool gets the index 0 in its name.
            var (main, tool, dialog) = Scene.AddTool(Taught);
            Assert.Equal("图像", dialog.linkControls1.Text);
            Assert.Same(main.SelectedJob.OutPutParams["图像"], tool.standardImage);
            Assert.Equal("形状匹配0", tool.ModuleParam.ModuleName);
            Assert.DoesNotContain("获取图像失败", Scene.Log);
        }

        [Fact]
        public void TemplateIsFoundInItsOwnImage()
        {
            var (main, tool, dialog) = Scene.AddTool(Taught);
            // Teach fills the default model region on the image it was added with, so the template
            // is made from the L at (250, 350).
            Assert.Equal("创建模板成功", Scene.Teach(dialog).label14.Text);
            dialog.checkBox1.Checked = false;
            Assert.True(tool.ExeModule());
            // X holds the row and Y holds the column, both rounded to whole pixels by the
            // precision argument 0.
            Assert.Equal(250, (double)tool.Output("X坐标"), 0);
            Assert.Equal(350, (double)tool.Output("Y坐标"), 0);
            // A link to an output that is no image leaves the tool with no image, not the last one.
            tool.Linkstring = "形状匹配0.X坐标";
            // "X坐标" is a double, not an image, so GETIMAGE has nothing to search in and the run
            // reports failure.
            Assert.False(tool.ExeModule());
        }

        [Fact]
        public void RegionPastTheImageEdgeIsRefused()
        {
            var (main, tool, dialog) = Scene.AddTool(Taught);
            dialog.button1.PerformClick();
            UI_SetModels set = dialog.SetModelsForm();
            set.Show();
            // The rectangle starts at row -20, above the image, so creating the template must be
            // refused with "区域超限制".
            set.hWindow_Final1.viewWindow.genRect1(-20, 50, 100, 200, ref tool.Listmodels[0].M_regions);
            set.button2.PerformClick();
            Assert.Equal("区域超限制", set.label14.Text);
        }

        [Fact]
        public void FlatRegionHasTooFewFeatures()
        {
            // An image with no shapes is one flat grey, so the default region has no edges to
            // learn.
            var (main, tool, dialog) = Scene.AddTool(Scene.Image());
            UI_SetModels set = Scene.Teach(dialog);
            Assert.Equal("特征过少", set.label14.Text);
            // The failed teach leaves the entry without a model, so the run has nothing to search
            // for.
            Assert.False(tool.ExeModule());
        }

        [Fact]
        public void MaskedTemplateLeavesThePaintedEdgesOut()
        {
            var (main, tool, dialog) = Scene.AddTool(Taught);
            dialog.button1.PerformClick();
            UI_SetModels set = dialog.SetModelsForm();
            set.Show();
            set.checkBox1.Checked = true;
            // As BrushMask paints with the brush: over the hole of the shape, whose edges then stay out of the template.
            tool.Listmodels[0].final_region.GenRectangle1(214, 366, 247, 399);
            set.button1.PerformClick();
            set.button2.PerformClick();
            main.OpenImage(Scene.Image(('l', 250, 350, 0, 1)));
            Assert.True(tool.ExeModule());
            // The search image is the L without its hole. Because the hole's edges were masked out
            // of the template, the score still reaches at least 0.97.
            Assert.InRange((double)tool.Output("分数"), 0.97, 1);
        }

        [Fact]
        public void SearchRegionKeepsAMatchOutsideItFromBeingFound()
        {
            var (main, tool, dialog) = Scene.AddTool(Taught);
            UI_SetModels set = Scene.Teach(dialog);
            main.OpenImage(Scene.Image(('L', 110, 110, 0, 1)));
            // With no search region set, the whole image is searched, so the L at (110, 110) is
            // found.
            Assert.True(tool.ExeModule());
            set.cbx_searchRegionType.SelectedIndex = 0;
            // Choosing search-region type 0 binds the form's drawn regions to the entry's
            // L_regions. After that, the match lies outside the region and is not found.
            Assert.Same(tool.Listmodels[0].L_regions, set.regions);
            Assert.False(tool.ExeModule());
        }

        [Fact]
        public void EachTrainedModelIsSearchedInItsOwnRegion()
        {
            var (main, tool, dialog) = Scene.AddTool(Taught);
            UI_SetModels set = Scene.Teach(dialog);
            set.cbx_searchRegionType.SelectedIndex = 0;
            // A second template is taught from a T at the same place, so it becomes model 1.
            main.OpenImage(Scene.Image(('T', 250, 350, 0, 1)));
            tool.GETIMAGE();
            Scene.Teach(dialog);
            // The L inside model 0's search rectangle (from row 200, column 200), the T of model 1, which has none, outside it.
            main.OpenImage(Scene.Image(('L', 300, 400, 0, 1), ('T', 100, 100, 0, 1)));
            // Two results are asked for, one from each model.
            tool.matchNum = 2;
            Assert.True(tool.ExeModule());
            Assert.Equal(2, tool.Output("个数"));
            dialog.listBox1.SelectedIndex = 0;
            set = dialog.SetModelsForm();
            set.Show();
            // This resets model 0, as the reset test shows, so only model 1 can still be found.
            set.button4.PerformClick();
            Assert.True(tool.ExeModule());
            Assert.Equal(new[] { 1 }, (int[])tool.Output("模板数组"));
        }

        [Fact]
        public void ResetLeavesTheEntryUntrained()
        {
            var (main, tool, dialog) = Scene.AddTool(Taught);
            UI_SetModels set = Scene.Teach(dialog);
            set.button4.PerformClick();
            // The reset clears the model handle, so the entry counts as untrained.
            Assert.Null(tool.Listmodels[0].modelID);
            Assert.Equal("无", set.label14.Text);
            Assert.False(tool.ExeModule());
            Assert.EndsWith("没模板", Scene.Log.Trim());
        }

        [Fact]
        public void ModelIsFoundInAMovedTurnedScaledCopy()
        {
            var (main, tool, dialog) = Scene.AddTool(Taught);
            Scene.Teach(dialog);
            // The L is moved to (300, 260), turned 20 degrees and scaled by 1.1, so the scale
            // range 1.07-1.13 brackets 1.1.
            main.OpenImage(Scene.Image(('L', 300, 260, 20, 1.1f)));
            dialog.button4.PerformClick();
            Assert.Equal(300, (double)tool.Output("X坐标"), 0);
            Assert.Equal(260, (double)tool.Output("Y坐标"), 0);
            Assert.InRange((double)tool.Output("角度Deg"), 19, 21);
            Assert.InRange((double)tool.Output("分数"), 0.8, 1);
            Assert.Equal(1, tool.Output("个数"));
            Assert.InRange(((double[])tool.Output("比例数组"))[0], 1.07, 1.13);
            Assert.Equal(1, dialog.dgv_matchResult.Rows.Count);
            Assert.True((bool)tool.Output("模块运行状态"));
        }

        [Fact]
        public void RunFromTheJobPublishesTheMatch()
        {
            var (main, tool, dialog) = Scene.AddTool(Taught);
            Scene.Teach(dialog);
            dialog.Close();
            main.OpenImage(Scene.Image(('L', 300, 260, -10, 1)));
            // This runs the whole job from the main menu instead of the tool's own dialog.
            main.toolStripMenuItem5.PerformClick();
            var point = (XYU)tool.Output("点位置");
            Assert.Equal(300, point.Point.X, 0);
            Assert.Equal(260, point.Point.Y, 0);
            // The flag must be back to false once the job run has finished.
            Assert.False(Solution.starfrom);
        }

        [Fact]
        public void TwoMatchesAreSortedByXAndByScore()
        {
            var (main, tool, dialog) = Scene.AddTool(Taught);
            Scene.Teach(dialog);
            main.OpenImage(Scene.Image(('T', 250, 350, 0, 1)));
            tool.GETIMAGE();
            Scene.Teach(dialog);
            // Model 0 lower and turned (a lower score), model 1 higher and as taught.
            main.OpenImage(Scene.Image(('L', 360, 200, 15, 1), ('T', 120, 450, 0, 1)));
            tool.matchNum = 2;
            Assert.True(tool.ExeModule());
            // Sorting by X puts the T at row 120 ahead of the L at row 360, so model 1 comes
            // first.
            Assert.Equal(new[] { 1, 0 }, (int[])tool.Output("模板数组"));
            tool.sortMode = SortMode.Score;
            Assert.True(tool.ExeModule());
            var score = (double[])tool.Output("分数数组");
            // The turned L scores lower than the T, which matches its template exactly, so sorting
            // by score gives the same order.
            Assert.True(score[0] > score[1]);
            Assert.Equal(new[] { 1, 0 }, (int[])tool.Output("模板数组"));
        }

        [Fact]
        public void VectorPointFollowsTheMatch()
        {
            var (main, tool, dialog) = Scene.AddTool(Taught);
            Scene.Teach(dialog);
            main.OpenImage(Scene.Image(('L', 300, 260, 20, 1)));
            dialog.checkBox6.Checked = true;
            // The vector point (250, 410) lies 60 columns right of the taught centre (250, 350).
            dialog.numericUpDown3.Value = 250;
            dialog.numericUpDown4.Value = 410;
            dialog.button4.PerformClick();
            // Turning the 60-column offset by 20 degrees (π/9) moves it 60·sin 20° ≈ 20.5 rows up
            // and leaves 60·cos 20° ≈ 56.4 columns. That puts it at about (279.5, 316.4).
            Assert.Equal(300 - 60 * Math.Sin(Math.PI / 9), tool.L_result[0].Point.X, 0);
            Assert.Equal(260 + 60 * Math.Cos(Math.PI / 9), tool.L_result[0].Point.Y, 0);
        }

        [Fact]
        public void RunFailsWithoutDialogImageModelOrMatch()
        {
            var (main, tool, dialog) = Scene.AddTool(Taught);
            Assert.False(tool.ExeModule());
            Assert.EndsWith("没模板", Scene.Log.Trim());
            Scene.Teach(dialog);
            main.OpenImage(Scene.Image());
            Assert.False(tool.ExeModule());
            // When nothing is found, one zero result is still kept.
            Assert.Equal(0, tool.L_result.Single().Point.X);
            // Removing the job's outputs takes away the "图像" image the tool is linked to.
            main.SelectedJob.OutPutParams.Clear();
            Assert.False(tool.ExeModule());
            Assert.EndsWith("未输入指定图像", Scene.Log.Trim());
            Machine.language = Language.English;
            Assert.False(tool.ExeModule());
            // The language is set back before the assertion, so a failing check cannot leave
            // English in place for later tests.
            Machine.language = Language.Chinese;
            Assert.EndsWith("The specified image was not entered", Scene.Log.Trim());
            // Without the dialog instance, the run stops before any search.
            UI_FindModels.Instance = null;
            Assert.False(tool.ExeModule());
            Assert.EndsWith("未实例，需要重新配置参数", Scene.Log.Trim());
        }

        [Fact]
        public void SavedSolutionOpensAndFindsTheSameMatch()
        {
            var (main, tool, dialog) = Scene.AddTool(Taught);
            Scene.Teach(dialog);
            // This adds a second entry that is never trained, so the save also covers an entry
            // without a model.
            dialog.button1.PerformClick();
            main.OpenImage(Scene.Image(('L', 300, 260, 20, 1.1f)));
            Assert.True(tool.ExeModule());
            var before = (double[])tool.Output("X数组");
            string file = Path.GetTempFileName();
            main.SaveSolution(file);

            main = new UI_Tool();
            main.OpenSolution(file);
            Assert.Equal("流程0", main.jobView.SelectedNode.Text);
            var loaded = (FindModels)main.SelectedJob.tools.Single();
            // The untrained entry comes back from the file with no model.
            Assert.Null(loaded.Listmodels[1].modelID);
            // The dialog is shown first, because a run without a dialog instance fails.
            main.ToolForm(typeof(FindModels), loaded).Show();
            Assert.True(loaded.ExeModule());
            // The template learned before saving must give the same X values when the solution is
            // loaded again.
            Assert.Equal(before, (double[])loaded.Output("X数组"));
        }
    }
}
