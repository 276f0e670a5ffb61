/*
 * Runs a HALCON shape-matching step inside a job: it reads an image from another module's output,
 * lets the user train one or more scaled shape models on drawn regions, and at run time searches
 * the image with every trained model and publishes the poses. Training goes through DrawRegion,
 * DrawSearchRegion and BrushMask, which fill a Models entry's ROIs and mask, then CreateShapemodel
 * or CreateAndShow to build its model, and Structuremodels to refresh the modelIDs array.
 * ExeModule calls GETIMAGE, searches each Listmodels entry, reorders the hits by sortMode, draws
 * them on the tool form or the main image window, and writes output parameters plus CommonResult
 * rows into the job's ResultsDic. Most editing methods act on the entry picked by the 1-based
 * Selectindex and write straight into the UI_SetModels or UI_FindModels forms.
 */
namespace ZenviNo
{
    using HalconDotNet;
    using QT.VisionWindow;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using ViewWindow.Model;

    /// <summary>
    /// The HALCON images below are NonSerialized, so after deserialization they are null until
    /// GETIMAGE reloads standardImage and CreateShapemodel rebuilds the crops; the Listmodels
    /// entries and tool settings are the part that persists.
    /// </summary>
    [Serializable, Category("模块列表"), DisplayName("形状匹配")]
    public class FindModels : ToolBase
    {
        public static Action Changename;

        [NonSerialized]
        internal HXLDCont Ncontour;

        [NonSerialized]
        internal HImage standardImage;

        [NonSerialized]
        internal HImage InputImage;

        [NonSerialized]
        internal HImage template;

        [NonSerialized]
        internal HImage reducedImage;

        /// <summary>
        /// Filled by Structuremodels, which copies only the modelIDs that exist and are
        /// initialized, so its indices line up with Listmodels only while every entry has one.
        /// ExeModule searches Listmodels and records Listmodels indices.
        /// </summary>
        internal HShapeModel[] modelIDs;

        /// <summary>
        /// Holds one Listmodels index per hit gathered in ExeModule, parallel to Row, Column,
        /// Angle, Score and Scale; the fallback search in ExeModule's catch overwrites it with
        /// positions in modelIDs instead.
        /// </summary>
        private HTuple ModelID;

        /// <summary>
        /// Chooses how CreateAndShow verifies a new model: true searches the cropped InputImage
        /// with the entry's own score and pyramid settings, false searches the full standardImage
        /// with fixed loose settings and draws the result.
        /// </summary>
        private bool OpendUI_Model = false;

        /// <summary>
        /// When true, CreateShapemodel trains on the full image reduced to the ROI with the painted
        /// mask (final_region) cut out; when false it trains on the plain rectangular crop and the
        /// mask has no effect.
        /// </summary>
        internal bool OpendModel = false;

        /// <summary>
        /// BrushMask keeps its mouse loop running while this is true and never clears it itself, so
        /// painting ends only when other code sets it false while the loop pumps messages with
        /// DoEvents.
        /// </summary>
        internal bool drawMode = false;

        /// <summary>
        /// When true, ExeModule reports not the match point but the point (RowValue, ColValue)
        /// carried along with each match, keeping its offset from the model ROI's center.
        /// </summary>
        internal bool VectorRow = false;

        internal bool VectorAngle = false;

        /// <summary>
        /// Image row and column of the reported point in training coordinates; ExeModule truncates
        /// their offset from the model ROI center to whole pixels before applying each match pose.
        /// </summary>
        internal int RowValue = 0;

        internal int ColValue = 0;

        internal double AngValue = 0;

        /// <summary>
        /// Name of the linked output holding the input image; GETIMAGE passes it through
        /// Machine.TranslationStr and stores the translated text back before the lookup.
        /// </summary>
        internal string Linkstring = string.Empty;

        internal double m_greediness;

        /// <summary>
        /// One entry per template; its list index is the model number stored in every result, in
        /// grid column 1 and in the 模板序号 output, so reordering or removing entries changes what
        /// earlier numbers point to.
        /// </summary>
        internal List<Models> Listmodels = new List<Models>();
        /// <summary>
        /// These flags only control drawing in ExeModule: showTemplate the mapped model ROI,
        /// showCross and showIndex the center cross and rank label, showFeature the model contours
        /// (and the 模板特征数组 output), showSearchRegion each entry's search ROI.
        /// </summary>
        internal bool showTemplate = true;

        internal bool showCross = true;

        internal bool showFeature = true;

        internal bool showIndex = false;

        internal bool showSearchRegion = true;

        /// <summary>
        /// Rebuilt on every run: Point.X holds the match row, Point.Y the column and U the angle in
        /// radians; after a run without hits it holds a single all-zero entry.
        /// </summary>
        public List<XYU> L_result = new List<XYU>();

        [NonSerialized]
        private CommonResult commonResult = new CommonResult();

        [NonSerialized]
        private List<CommonResult> ResultsList = new List<CommonResult>();

        /// <summary>
        /// Scratch region reused for the current model ROI each time a match pose is mapped back
        /// onto the image.
        /// </summary>
        internal HRegion totalRegion = new HRegion();

        /// <summary>
        /// Counts from 1. ModelRegion treats 0 as "nothing selected" and returns null.
        /// </summary>
        internal int Selectindex = 0;
        /// <summary>
        /// Tool-level search settings; ExeModule's per-model loop uses each entry's own copies, so
        /// minScore, startAngle, angleRange, minScale and maxScale here feed only the fallback
        /// FindScaledShapeModels in its catch, while matchNum also caps how many hits the loop
        /// gathers.
        /// </summary>
        internal double minScore = 0.5;

        internal int matchNum = 1;

        internal double startAngle = -30;

        internal double angleRange = 30;

        internal int numlevel = 4;

        internal double m_maxover = 0.5;

        internal string subpixel = "'least_squares'";

        internal double minScale = 0.8;

        internal double maxScale = 1.2;

        /// <summary>
        /// Sorting tolerance in pixels; half of it, by integer division (100 gives 50), is the
        /// distance below which two hits count as lying on the same row.
        /// </summary>
        internal int spanPixelNum = 100;

        /// <summary>
        /// Picks the ordering of hits in ExeModule: SortMode.X and any other value but Score sort
        /// by row bands then columns, Score sorts by descending score.
        /// </summary>
        internal SortMode sortMode = SortMode.X;

        /// <summary>
        /// Reused buffer that Structuremodels clears and refills before copying it into modelIDs.
        /// </summary>
        private List<HShapeModel> hShapeModels = new List<HShapeModel>();

        /// <summary>
        /// Links the new tool to the first image output of the job currently selected in the tool
        /// tree and loads that image; any failure is only logged, so construction itself never
        /// fails here.
        /// </summary>
        public FindModels()
        {
            try
            {
                Linkstring = Cthread.FindJobByName(UI_Tool.M_instance.jobView.SelectedNode.Text).GetoneImage();
                UI_FindModels.Instance.linkControls1.Text = Linkstring;
                GETIMAGE();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        internal HObject SearchRegion
        {
            // Requires Selectindex of at least 1. The getter refreshes the cache from the first
            // search ROI of the selected entry; when that entry has no ROI it returns the last
            // cached or assigned value, so ResetTool's null assignment sticks only until an ROI is
            // drawn again.
            get
            {
                if (Listmodels[Selectindex - 1].L_regions != null && Listmodels[Selectindex - 1].L_regions.Count > 0)
                    _searchRegion = Listmodels[Selectindex - 1].L_regions[0].getRegion();
                return _searchRegion;
            }

            set
            {
                _searchRegion = value;
            }
        }

        private HObject _searchRegion;

        /// <summary>
        /// Same caching as SearchRegion but for the model ROI, and it returns null when Selectindex
        /// is 0.
        /// </summary>
        internal HObject ModelRegion
        {
            get
            {
                if (Selectindex == 0)
                    return null;
                else
                {
                    if (Listmodels[Selectindex - 1].M_regions != null && Listmodels[Selectindex - 1].M_regions.Count > 0)
                        _modelRegion = Listmodels[Selectindex - 1].M_regions[0].getRegion();
                    return _modelRegion;
                }
            }
            set
            {
                _modelRegion = value;
            }
        }

        private HObject _modelRegion;

        /// <summary>
        /// The job that owns this tool, looked up again on each GETIMAGE call and used both to read
        /// the input image and to store results in its ResultsDic.
        /// </summary>
        [NonSerialized]
        private Cthread unitCell;

        /// <summary>
        /// 获得指定图像
        /// </summary>
        internal void GETIMAGE()
        {
            try
            {
                object o;
                // The job reference is refreshed before the form check, so it is current even when
                // the method returns early.
                unitCell = GetJob();
                // Without the find-models form nothing else is done and standardImage keeps its
                // previous value; ExeModule checks the form before calling here.
                if (UI_FindModels.Instance == null)
                    return;
                if (Linkstring != null)
                    Linkstring = Machine.TranslationStr(Linkstring);
                DataType Dtype = UI_FindModels.Instance.linkControls1.DataType;
                // The value is cast to HImage below. If the linked output has another type, the
                // cast fails, standardImage stays null and the catch reports an image error.
                standardImage = null;
                // Fetches the linked output with the data type chosen in the link control; a
                // non-image or null value makes the HImage cast below fail or yield null.
                o = unitCell.GetOutPutParamByName(Linkstring, Dtype);
                if (ResultsList == null)
                    ResultsList = new List<CommonResult>();
                // Results from the previous run are dropped before anything is searched, so a
                // failed run leaves an empty result list rather than stale entries.
                if (ResultsList.Count > 0)
                    ResultsList.Clear();
                if (unitCell.ResultsDic == null)
                    unitCell.ResultsDic = new Dictionary<string, List<CommonResult>>();
                // The first run adds ResultsList under the module name; on later runs the list
                // already stored under that key is cleared, and ExeModule points the key back at
                // ResultsList after a successful search.
                if (!unitCell.ResultsDic.ContainsKey(ModuleParam.ModuleName))
                {
                    unitCell.ResultsDic.Add(ModuleParam.ModuleName, ResultsList);
                }
                else
                {
                    unitCell.ResultsDic[ModuleParam.ModuleName].Clear();
                }
                standardImage = ((HImage)o);
                // The image is shown only when the form is open and this tool's job is the one
                // selected in the tree, so runs of other jobs do not repaint the form.
                if (standardImage != null && standardImage.IsInitialized())
                {
                    if (UI_FindModels.Instance.Visible == true)
                    {
                        if (unitCell.jobName == Cthread.FindJobByName(UI_Tool.M_instance.jobView.SelectedNode.Text).jobName)
                        {
                            UI_FindModels.Instance.hWindow_Final1.HobjectToHimage(standardImage);
                        }
                    }
                }
            }
            catch
            {
                // Any failure here, including a missing job or a bad link, only prints a message;
                // nothing is logged and standardImage stays null if the cast failed.
                UI_Out.M_instance.Output("获取图像失败", Color.Red);
            }
        }

        /// <summary>
        /// Starts an editable rectangle for the model ROI of the selected entry on the set-models
        /// window. M_regions is cleared before ModelRegion is read, so the getter falls back to the
        /// cached previous region and the new rectangle starts from that region's bounding box;
        /// with no earlier region the fixed default (100, 100, 400, 600) is used. DrawModel stays
        /// true only while the ROI is created.
        /// </summary>
        internal void DrawRegion()
        {
            try
            {
                // An empty tuple sets a solid line style before the ROI is drawn.
                UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.SetLineStyle(new HTuple());
                UI_SetModels.Instance.hWindow_Final1.Focus();
                UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.SetColor("blue");
                UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.DispImage(standardImage);
                UI_SetModels.Instance.hWindow_Final1.DrawModel = true;
                Listmodels[Selectindex - 1].M_regions.Clear();
                if (ModelRegion != null)
                {
                    HRegion hr = (HRegion)ModelRegion;
                    hr.SmallestRectangle1(out int r1, out int c1, out int r2, out int c2);
                    UI_SetModels.Instance.hWindow_Final1.viewWindow.genRect1(r1, c1, r2, c2, ref Listmodels[Selectindex - 1].M_regions);
                }
                else
                    UI_SetModels.Instance.hWindow_Final1.viewWindow.genRect1(100, 100, 400, 600, ref Listmodels[Selectindex - 1].M_regions);
                UI_SetModels.Instance.hWindow_Final1.DrawModel = false;
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        //创建形状模块
        internal int CreateShapemodel()
        {
            // Returns -1 when there is no model ROI, the ROI leaves the image at the top or left,
            // or an unexpected error occurs (for example standardImage is null); 1 when HALCON
            // fails to build the model; 0 on success, including the case where the entry is not in
            // ShapeModel mode and nothing is built.
            try
            {
                HRegion region;
                HRegion hr;
                if (ModelRegion == null)
                    return -1;

                hr = (HRegion)ModelRegion;
                hr.SmallestRectangle1(out int r1, out int c1, out int r2, out int c2);//获取最小外接矩形
                // All four bounding-box coordinates must be non-negative; an ROI reaching above
                // row 0 or left of column 0 shows 区域超限制 and returns -1.
                if (r1 >= 0 && c1 >= 0 && r2 >= 0 && c2 >= 0)
                {
                }
                else
                {
                    UI_SetModels.Instance.label14.Text = "区域超限制";
                    return -1;
                }
                // 获取裁剪图
                InputImage = standardImage.CropRectangle1(r1, c1, r2, c2);
                if (hr == null)
                {
                    hr.GenEmptyObj();
                }

                try
                {
                    // Only ShapeModel entries get a model here; other match modes skip creation
                    // and the method returns 0.
                    if (Listmodels[Selectindex - 1].matchMode == MatchMode.ShapeModel)
                    {
                        if (OpendModel)//屏蔽
                        {
                            region = hr;
                            try
                            {
                                // The painted mask is subtracted from the ROI; if the subtraction
                                // throws, the error is ignored and the whole ROI is used.
                                if (Listmodels[Selectindex - 1].final_region != null)
                                    region = hr.Difference(Listmodels[Selectindex - 1].final_region);
                            }
                            catch
                            {
                            }
                            template = standardImage.ReduceDomain(region);
                            // Angles are stored in degrees and converted to radians; the extent
                            // passed is angleRange minus startAngle, so startAngle -30 and
                            // angleRange 30 give a 60° extent covering -30° to +30°. Angle step,
                            // contrast and minimum contrast are either "auto" or the entry's
                            // values, the scale step is always "auto", and the new handle replaces
                            // the entry's modelID.
                            Listmodels[Selectindex - 1].modelID = template.CreateScaledShapeModel(new HTuple(Listmodels[Selectindex - 1].numlevel),
                              (((HTuple)Listmodels[Selectindex - 1].startAngle).TupleRad()),
                             (((HTuple)(Listmodels[Selectindex - 1].angleRange) - Listmodels[Selectindex - 1].startAngle).TupleRad()),
                               (Listmodels[Selectindex - 1].Autoanglestep == true ? (HTuple)"auto" : ((HTuple)(Listmodels[Selectindex - 1].angleStep)).TupleRad()),
                             Listmodels[Selectindex - 1].minScale,
                               (Listmodels[Selectindex - 1].maxScale),
                              "auto",
                               (HTuple)Listmodels[Selectindex - 1].Optimization,
                                Listmodels[Selectindex - 1].polarity,
                              (Listmodels[Selectindex - 1].AutoContrast == true ? (HTuple)"auto" : (HTuple)Listmodels[Selectindex - 1].Contrast),
                               (Listmodels[Selectindex - 1].AutoMincontrast == true ? (HTuple)"auto" : (HTuple)Listmodels[Selectindex - 1].MinContrast));
                        }
                        else
                        {
                            // Same parameters as above, but trained on the rectangular crop, so
                            // the mask is ignored and the model covers the whole bounding box of
                            // the ROI.
                            Listmodels[Selectindex - 1].modelID = InputImage.CreateScaledShapeModel(new HTuple(Listmodels[Selectindex - 1].numlevel),
                             (((HTuple)Listmodels[Selectindex - 1].startAngle).TupleRad()),
                               (((HTuple)Listmodels[Selectindex - 1].angleRange - Listmodels[Selectindex - 1].startAngle).TupleRad()),
                              (Listmodels[Selectindex - 1].Autoanglestep == true ? (HTuple)"auto" : ((HTuple)(Listmodels[Selectindex - 1].angleStep)).TupleRad()),
                             (Listmodels[Selectindex - 1].minScale),
                              (Listmodels[Selectindex - 1].maxScale),
                             "auto",
                              (HTuple)Listmodels[Selectindex - 1].Optimization,
                              Listmodels[Selectindex - 1].polarity,
                              (Listmodels[Selectindex - 1].AutoContrast == true ? (HTuple)"auto" : (HTuple)Listmodels[Selectindex - 1].Contrast),
                              (Listmodels[Selectindex - 1].AutoMincontrast == true ? (HTuple)"auto" : (HTuple)Listmodels[Selectindex - 1].MinContrast));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors whose message contains HALCON error number 8510 show 特征过少 on the
                    // form; all other creation errors show 学习模板失败, and both return 1.
                    if (ex.Message.Contains("#8510:"))
                    {
                        UI_SetModels.Instance.label14.Text = "特征过少";
                    }
                    else
                        UI_SetModels.Instance.label14.Text = "学习模板失败";
                    UI_Out.M_instance.Output("学习模板失败", Color.Red);
                    return 1;
                }

                return 0;
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
                return -1;
            }
        }

        /// <summary>
        /// Trains the selected entry and, on success, searches once to check the model and draws
        /// its contour on the set-models window; any failure prints 创建模板失败 and removes the active
        /// model ROI so the rejected rectangle is not kept.
        /// </summary>
        internal void CreateAndShow()
        {
            try
            {
                if (CreateShapemodel() == 0)
                {
                    if (Listmodels[Selectindex - 1].matchMode == MatchMode.ShapeModel)
                    {
                        // Model contours come back relative to the model origin and are moved onto
                        // the found match below.
                        Listmodels[Selectindex - 1].contour = Listmodels[Selectindex - 1].modelID.GetShapeModelContours(1);
                        HTuple Row, Col, Angle, Score;
                        // With OpendUI_Model the check runs on the cropped image using the entry's
                        // minScore; Numtype chooses between the pyramid pair [starnum, endnum] and
                        // the single numlevel value.
                        if (OpendUI_Model)
                        {
                            if (Listmodels[Selectindex - 1].Numtype)
                            {
                                InputImage.FindShapeModel(Listmodels[Selectindex - 1].modelID, (((HTuple)Listmodels[Selectindex - 1].startAngle).TupleRad()), ((((HTuple)Listmodels[Selectindex - 1].angleRange) - Listmodels[Selectindex - 1].startAngle).TupleRad()), Listmodels[Selectindex - 1].minScore, 1, 0.5, "least_squares", new HTuple(Listmodels[Selectindex - 1].starnum).TupleConcat(Listmodels[Selectindex - 1].endnum), 0.9, out Row, out Col, out Angle, out Score);
                            }
                            else
                            {
                                InputImage.FindShapeModel(Listmodels[Selectindex - 1].modelID, (((HTuple)Listmodels[Selectindex - 1].startAngle).TupleRad()), ((((HTuple)Listmodels[Selectindex - 1].angleRange) - Listmodels[Selectindex - 1].startAngle).TupleRad()), (Listmodels[Selectindex - 1].minScore), 1, 0.5, "least_squares", Listmodels[Selectindex - 1].numlevel, 0.9, out Row, out Col, out Angle, out Score);
                            }
                        }
                        else
                        {
                            // Otherwise the full image is searched with a fixed minimum score of
                            // 0.3 and pyramid levels 0, which lets HALCON use the levels stored in
                            // the model.
                            standardImage.FindShapeModel(Listmodels[Selectindex - 1].modelID, (((HTuple)Listmodels[Selectindex - 1].startAngle).TupleRad()), ((((HTuple)Listmodels[Selectindex - 1].angleRange) - Listmodels[Selectindex - 1].startAngle).TupleRad()), 0.3, 1, 0.5, "least_squares", 0, 0.9, out Row, out Col, out Angle, out Score);
                        }
                        // Only a translation to the first match's row and column is applied,
                        // without its angle; if nothing was found the contour stays at the model
                        // origin near the image's top-left corner.
                        if (Row.Length > 0)
                        {
                            HHomMat2D hm = new HHomMat2D();
                            hm.HomMat2dIdentity();
                            hm = hm.HomMat2dTranslate(Row, Col);
                            Listmodels[Selectindex - 1].contour = hm.AffineTransContourXld(Listmodels[Selectindex - 1].contour);
                        }
                    }
                    // Turning flush_graphic off while the image and contour are drawn and back on
                    // afterwards makes them appear in one update instead of flickering.
                    HOperatorSet.SetSystem("flush_graphic", "false");
                    if (!OpendUI_Model)
                    {
                        UI_SetModels.Instance.hWindow_Final1.HobjectToHimage(standardImage);
                        if (Listmodels[Selectindex - 1].matchMode == MatchMode.ShapeModel)
                        {
                            UI_SetModels.Instance.hWindow_Final1.DispObj(Listmodels[Selectindex - 1].contour, "green");
                        }
                        else
                        {
                            UI_SetModels.Instance.hWindow_Final1.DispObj(Ncontour, "green");
                        }
                    }
                    HOperatorSet.SetSystem("flush_graphic", "true");
                    UI_SetModels.Instance.label14.Text = "创建模板成功";
                }
                else
                {
                    UI_Out.M_instance.Output("创建模板失败", Color.Red);
                    UI_SetModels.Instance.hWindow_Final1.viewWindow.removeActiveROI(ref Listmodels[Selectindex - 1].M_regions);
                }
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
                UI_SetModels.Instance.hWindow_Final1.viewWindow.removeActiveROI(ref Listmodels[Selectindex - 1].M_regions);
            }
        }

        /// <summary>
        /// Returns the selected entry to an untrained state: empty mask, no search or model ROIs,
        /// rectangle type, freed shape model, and cleared form labels and result grid.
        /// </summary>
        internal void ResetTool()
        {
            try
            {
                Listmodels[Selectindex - 1].final_region.GenEmptyRegion();
                SearchRegion = null;
                Listmodels[Selectindex - 1].ModelRegionType = RegionType.Rectangle1;
                Listmodels[Selectindex - 1].L_regions = new List<ViewWindow.Model.ROI>();
                Listmodels[Selectindex - 1].M_regions = new List<ViewWindow.Model.ROI>();
                UI_SetModels.Instance.hWindow_Final1.HobjectToHimage(standardImage);
                UI_SetModels.Instance.hWindow_Final1.DispImageFit(UI_SetModels.Instance.hWindow_Final1.getHWindowControl());
                if (Listmodels[Selectindex - 1].modelID != null)
                {
                    // The HALCON handle is freed before the reference is dropped, so modelIDs may
                    // still hold the same freed handle until Structuremodels runs.
                    Listmodels[Selectindex - 1].modelID.ClearShapeModel();
                }
                Listmodels[Selectindex - 1].modelID = null;
                UI_SetModels.Instance.label14.ForeColor = Color.Black;
                UI_SetModels.Instance.label14.Text = "无";
                UI_SetModels.Instance.radioButton1.Checked = true;
                UI_SetModels.Instance.cbx_searchRegionType.TextStr = string.Empty;
                UI_FindModels.Instance.dgv_matchResult.Rows.Clear();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        //绘制模块搜寻区域
        internal void DrawSearchRegion()
        {
            try
            {
                if (UI_SetModels.Instance.cbx_searchRegionType.TextStr == string.Empty)
                    return;
                UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.SetLineStyle(new HTuple());
                UI_SetModels.Instance.hWindow_Final1.Focus();
                UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.SetColor("blue");
                UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.ClearWindow();
                UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.DispImage(standardImage);
                UI_SetModels.Instance.hWindow_Final1.DrawModel = true;
                switch (UI_SetModels.Instance.cbx_searchRegionType.TextStr)
                {
                    case "矩形":
                    case "Rectangle1":
                        if (Listmodels[Selectindex - 1].ModelRegionType == RegionType.Rectangle1)
                            UI_SetModels.Instance.hWindow_Final1.viewWindow.displayROI(Listmodels[Selectindex - 1].L_regions);
                        else
                        {
                            Listmodels[Selectindex - 1].L_regions.Clear();
                            UI_SetModels.Instance.hWindow_Final1.viewWindow.genRect1(200, 200, 600, 800, ref Listmodels[Selectindex - 1].L_regions);
                        }
                        Listmodels[Selectindex - 1].ModelRegionType = RegionType.Rectangle1;
                        break;
                    case "仿射矩形":
                    case "Rectangle2":
                        if (Listmodels[Selectindex - 1].ModelRegionType == RegionType.Rectangle2)
                            UI_SetModels.Instance.hWindow_Final1.viewWindow.displayROI(Listmodels[Selectindex - 1].L_regions);
                        else
                        {
                            Listmodels[Selectindex - 1].L_regions.Clear();
                            UI_SetModels.Instance.hWindow_Final1.viewWindow.genRect2(400, 500, 0, 300, 200, ref Listmodels[Selectindex - 1].L_regions);
                        }
                        Listmodels[Selectindex - 1].ModelRegionType = RegionType.Rectangle2;
                        break;

                    case "圆":
                    case "Circle":
                        if (Listmodels[Selectindex - 1].ModelRegionType == RegionType.Circle)
                            UI_SetModels.Instance.hWindow_Final1.viewWindow.displayROI(Listmodels[Selectindex - 1].L_regions);
                        else
                        {
                            Listmodels[Selectindex - 1].L_regions.Clear();
                            UI_SetModels.Instance.hWindow_Final1.viewWindow.genCircle(400, 500, 200, ref Listmodels[Selectindex - 1].L_regions);
                        }
                        Listmodels[Selectindex - 1].ModelRegionType = RegionType.Circle;
                        break;

                    case "多点":
                    case "Nurbs":
                        HTuple WindowImageRow1, WindowImageCol1, WindowImageRow2, WindowImageCol2;
                        HOperatorSet.GetPart(UI_SetModels.Instance.hWindow_Final1.HWindowHalconID, out WindowImageRow1, out WindowImageCol1, out WindowImageRow2, out WindowImageCol2);
                        if (Listmodels[Selectindex - 1].ModelRegionType == RegionType.Nurbs)
                            UI_SetModels.Instance.hWindow_Final1.viewWindow.displayROI(Listmodels[Selectindex - 1].L_regions);
                        else
                        {
                            Listmodels[Selectindex - 1].L_regions.Clear();
                            // The NURBS region is drawn interactively in the window by the user;
                            // this call blocks until drawing ends.
                            HOperatorSet.DrawNurbs(out var Region, UI_SetModels.Instance.hWindow_Final1.HWindowHalconID, "true", "true", "true", "true", 3, out var Row, out var Col, out var Button);
                        }
                        Listmodels[Selectindex - 1].ModelRegionType = RegionType.Nurbs;
                        break;
                    default:
                        // An unknown text clears the search ROIs and sets the type to NONE, which
                        // makes ExeModule search the entry over the whole image.
                        Listmodels[Selectindex - 1].L_regions.Clear();
                        Listmodels[Selectindex - 1].ModelRegionType = RegionType.NONE;
                        break;
                }
                // The form's regions field points at the same list object as the entry, so ROI
                // edits made through the form change the entry's L_regions directly.
                UI_SetModels.Instance.regions = Listmodels[Selectindex - 1].L_regions;
                UI_SetModels.Instance.hWindow_Final1.DrawModel = false;
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// 绘制模板修改区域
        /// </summary>
        /// <param name="sender"></param>
        internal void BrushMask(object sender)
        {
            try
            {
                // The sender's name picks the mode: radioButton2 paints by union, radioButton3
                // erases by difference, and any other name stops with a message.
                string rb = ((RadioButton)sender).Name;
                UI_SetModels.Instance.hWindow_Final1.DrawModel = true;
                UI_SetModels.Instance.hWindow_Final1.Focus();
                int button;
                HTuple row0, col0;
                HHomMat2D hm = new HHomMat2D();
                HRegion cirRegion = new HRegion();
                // Copy of the model image redrawn as background on every loop pass so the moving
                // brush leaves no trail on screen.
                HImage tempImage = new HImage(Listmodels[Selectindex - 1].Modelimage);
                try
                {
                    //使用鼠标交互画笔
                    if (!Listmodels[Selectindex - 1].brush_region.IsInitialized())
                    {
                        // Returning here still runs the finally block below, which redraws the
                        // model image and mask.
                        MessageBox.Show("请先设置笔刷");
                        return;
                    }
                    // The brush's area center is the anchor that is moved onto the mouse position
                    // on each pass.
                    Listmodels[Selectindex - 1].brush_region.AreaCenter(out row0, out col0);
                    UI_SetModels.Instance.hWindow_Final1.HobjectToHimage(Listmodels[Selectindex - 1].Modelimage);
                    UI_SetModels.Instance.hWindow_Final1.DispObj(Listmodels[Selectindex - 1].final_region);
                    UI_SetModels.Instance.hWindow_Final1.DispObj(Listmodels[Selectindex - 1].contour);
                    Application.DoEvents();

                    //设置颜色
                    switch (rb)
                    {
                        case "radioButton2":
                            UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.SetColor("blue");
                            break;

                        case "radioButton3":
                            UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.SetColor("red");
                            // Erasing needs an existing mask; without one the method shows a
                            // message and leaves the loop unstarted.
                            if (!Listmodels[Selectindex - 1].final_region.IsInitialized())
                            {
                                MessageBox.Show("请先使用画出合适区域,再使用擦除功能");
                                return;
                            }
                            break;

                        default:
                            MessageBox.Show("设置错误");
                            return;
                    }

                    button = 0;
                    // Each pass pumps UI messages, reads the mouse, redraws image, mask and brush,
                    // and applies the brush while the left button is held.
                    while (drawMode)
                    {
                        Application.DoEvents();
                        // -1 marks an unreadable mouse position; it makes the brush step below
                        // skip this pass.
                        int mouseRow = -1;
                        int mouseCol = -1;
                        try
                        {
                            //获取鼠标位置
                            UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.GetMposition(out mouseRow, out mouseCol, out button);
                        }
                        catch (HalconException)
                        {
                            // When the position cannot be read, the mask and model contour are
                            // drawn anyway, and the coordinates stay at -1.
                            try
                            {
                                //显示区域
                                UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.SetColor("yellow");
                                UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.DispObj(Listmodels[Selectindex - 1].final_region);
                                UI_SetModels.Instance.hWindow_Final1.DispObj(Listmodels[Selectindex - 1].contour, "green");
                            }
                            catch
                            {
                            }
                        }
                        // Flushing is switched back on only inside the valid-position branch
                        // below, after the brush outline has been drawn.
                        HOperatorSet.SetSystem("flush_graphic", "false");
                        //显示图像
                        HOperatorSet.DispObj(tempImage, UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow);
                        //显示区域
                        if (Listmodels[Selectindex - 1].final_region.IsInitialized())
                        {
                            try
                            {
                                UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.SetColor("yellow");
                                UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.DispObj(Listmodels[Selectindex - 1].final_region);
                                UI_SetModels.Instance.hWindow_Final1.DispObj(Listmodels[Selectindex - 1].contour, "green");
                            }
                            catch
                            {
                            }
                        }
                        if (mouseRow >= 0 && mouseCol >= 0)
                        {
                            // Both angles are 0, so this is a pure shift: a brush centered at (50,
                            // 50) with the mouse at (200, 300) moves by (150, 250).
                            hm.VectorAngleToRigid(row0, col0, 0, mouseRow, mouseCol, 0);
                            cirRegion = Listmodels[Selectindex - 1].brush_region.AffineTransRegion(hm, "nearest_neighbor");//画笔在鼠标位置上的区域
                            //显示画笔位置区域
                            UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.SetColor("yellow");
                            UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.SetLineStyle(new HTuple());
                            UI_SetModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.DispObj(cirRegion);
                            HOperatorSet.SetSystem("flush_graphic", "true");
                            // Button 1 is the left mouse button; while it is held every pass
                            // stamps the brush again, so dragging paints or erases a continuous
                            // trail.
                            if (button == 1)
                            {
                                switch (rb)
                                {
                                    case "radioButton2"://使用并集叠加
                                        if (Listmodels[Selectindex - 1].final_region.IsInitialized())
                                        {
                                            // The union is built into a new region before the old
                                            // mask is disposed, so final_region never points at a
                                            // disposed object.
                                            HRegion regiondraw = Listmodels[Selectindex - 1].final_region.Union2(cirRegion);
                                            Listmodels[Selectindex - 1].final_region.Dispose();
                                            Listmodels[Selectindex - 1].final_region = regiondraw;
                                        }
                                        else
                                            Listmodels[Selectindex - 1].final_region = new HRegion(cirRegion);

                                        break;

                                    case "radioButton3"://使用差异擦除
                                        HRegion regiondraw2 = Listmodels[Selectindex - 1].final_region.Difference(cirRegion);
                                        Listmodels[Selectindex - 1].final_region.Dispose();
                                        Listmodels[Selectindex - 1].final_region = regiondraw2;
                                        break;

                                    default:
                                        MessageBox.Show("设置错误");
                                        return;
                                }
                            }
                        }
                    }
                }
                catch (HalconException ex)
                {
                    // The HALCON error goes on to the outer catch, which logs it, after the
                    // finally block has restored the display.
                    throw ex;
                }
                finally
                {
                    // Runs on every exit from the painting code, including the early returns, and
                    // leaves the window showing the model image with the mask in blue and drawing
                    // mode off.
                    UI_SetModels.Instance.hWindow_Final1.HobjectToHimage(Listmodels[Selectindex - 1].Modelimage);
                    UI_SetModels.Instance.hWindow_Final1.DispObj(Listmodels[Selectindex - 1].final_region, "blue");
                    UI_SetModels.Instance.hWindow_Final1.DrawModel = false;
                }
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Makes sure the selected entry has a mask region, then replaces it with the region
        /// returned by the form's SetROI editor; any error is swallowed and the mask keeps whatever
        /// value it had.
        /// </summary>
        internal void DrawMaskRegion()
        {
            try
            {
                if (Listmodels[Selectindex - 1].final_region == null || !Listmodels[Selectindex - 1].final_region.IsInitialized())
                {
                    Listmodels[Selectindex - 1].final_region = new HRegion();
                }
                Listmodels[Selectindex - 1].final_region = UI_SetModels.Instance.hWindow_Final1.SetROI(Listmodels[Selectindex - 1].final_region);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds modelIDs from the trained models. It must run after any model is created or
        /// reset, because ExeModule's 没模板 check and its fallback search use only this array.
        /// </summary>
        internal void Structuremodels()
        {
            if (hShapeModels == null)
                hShapeModels = new List<HShapeModel>();
            else
                hShapeModels.Clear();
            // With three entries where only the second lacks a trained model, modelIDs ends up
            // holding the first and third handles at positions 0 and 1.
            foreach (Models model in Listmodels)
            {
                if ((model.modelID != null) && (model.modelID.IsInitialized()))
                    hShapeModels.Add(model.modelID);
            }
            modelIDs = hShapeModels.ToArray();
        }

        /// <summary>
        /// Draws one selected result from the match grid over standardImage: the model ROI, a
        /// center cross and the model contours at the stored pose.
        /// </summary>
        internal void ClickResultDgv(DataGridViewCellEventArgs e)
        {
            try
            {
                // Clicks on the header row report -1 and are ignored.
                if (e.RowIndex == -1)
                {
                    return;
                }

                UI_FindModels.Instance.hWindow_Final1.HobjectToHimage(standardImage);
                int indexRow = e.RowIndex;
                // Column 1 holds the Listmodels index and columns 3 to 5 hold row, column and
                // angle in radians, as written by ExeModule.
                int modelIndex = Convert.ToInt32(UI_FindModels.Instance.dgv_matchResult.Rows[indexRow].Cells[1].Value);
                double row = Convert.ToDouble(UI_FindModels.Instance.dgv_matchResult.Rows[indexRow].Cells[3].Value);
                double col = Convert.ToDouble(UI_FindModels.Instance.dgv_matchResult.Rows[indexRow].Cells[4].Value);
                double angle = Convert.ToDouble(UI_FindModels.Instance.dgv_matchResult.Rows[indexRow].Cells[5].Value);
                //=========================搜索图片匹配区域================================
                HHomMat2D hm2D = new HHomMat2D();
                hm2D.HomMat2dIdentity();
                // The model ROI's center is moved to the origin, rotated by the match angle and
                // moved to the match point, the same mapping ExeModule uses; the entry must still
                // have its model ROI.
                totalRegion = Listmodels[modelIndex].M_regions[0].getRegion();
                totalRegion.AreaCenter(out HTuple row0, out HTuple col0);
                hm2D = hm2D.HomMat2dTranslate(-row0, -col0);
                hm2D = hm2D.HomMat2dRotate(angle, 0, 0);
                hm2D = hm2D.HomMat2dTranslate(row, col);
                HRegion transedRegion = totalRegion.AffineTransRegion(hm2D, "nearest_neighbor");
                UI_FindModels.Instance.hWindow_Final1.DispObj(transedRegion, "green");
                UI_FindModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.SetLineWidth(1);
                HOperatorSet.GenCrossContourXld(out HObject cross, row, col, 20, angle);
                UI_FindModels.Instance.hWindow_Final1.DispObj(cross, "blue");

                //搜索图片模板数组
                HXLDCont contour = Listmodels[modelIndex].modelID.GetShapeModelContours(1);
                hm2D.HomMat2dIdentity();
                hm2D.VectorAngleToRigid(0, 0, 0, row, col, angle);
                var transContour = hm2D.AffineTransContourXld(contour);
                UI_FindModels.Instance.hWindow_Final1.DispObj(transContour, "orange");
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Moves from StartPoint by distance along a direction given in degrees: component 0 grows
        /// with the cosine and component 1 with the sine, and component 2 is always 0. For angle
        /// 30, start (100, 200) and distance 10 the result is about (108.66, 205, 0); callers pass
        /// [row, column], so 0° points down the row axis.
        /// </summary>
        internal static double[] GetEndPointByTrigonometric(double angle, double[] StartPoint, double distance)
        {
            var res = new double[3];
            double m = angle * Math.PI / 180;
            res[0] = StartPoint[0] + distance * Math.Cos(m);
            res[1] = StartPoint[1] + distance * Math.Sin(m);
            res[2] = 0;
            return res;
        }

        public override bool Clearmemory()
        {
            try
            {
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs one search and returns true only when at least one hit was found and all outputs
        /// were written; it returns false for a missing form, missing image, no trained models, no
        /// hits, a hit whose model has no model ROI while showTemplate is on, or any exception,
        /// which also writes 模块运行状态 false.
        /// </summary>
        public override bool ExeModule()
        {
            try
            {
                // RunStatic starts true and each failure exit below sets it back to false.
                RunStatic = true;
                if (UI_FindModels.Instance == null)
                {
                    UI_Out.M_instance.Output("未实例，需要重新配置参数", Color.Red);
                    this.RunStatic = false;
                    return false;
                }
                // Refreshes standardImage and empties this run's result list before any search.
                GETIMAGE();
                if (standardImage == null)
                {
                    switch (Machine.language)
                    {
                        case Language.English:
                            UI_Out.M_instance.Output("The specified image was not entered", Color.Red);
                            break;
                        case Language.Chinese:
                            UI_Out.M_instance.Output("未输入指定图像", Color.Red);
                            break;
                        default:
                            break;
                    }
                    RunStatic = false;
                    return false;
                }
                HImage searchImage = standardImage;
                List<ShapeModelResult> allRes = new List<ShapeModelResult>();
                List<HXLD> list = new List<HXLD>();
                List<HXLD> hXLDList = new List<HXLD>();
                List<HRegion> outRegionlist = new List<HRegion>();
                // Row to Scale gather hits across all models; Row2 to Scale2 hold the result of
                // one model's search.
                HTuple Row = new HTuple();
                HTuple Column = new HTuple();
                HTuple Angle = new HTuple();
                HTuple Score = new HTuple();
                HTuple Scale = new HTuple();
                HTuple Row2 = new HTuple();
                HTuple Col2 = new HTuple();
                HTuple Angle2 = new HTuple();
                HTuple Score2 = new HTuple();
                HTuple Scale2 = new HTuple();
                try
                {
                    ModelID = new HTuple();
                    // This check uses the modelIDs array from Structuremodels, while the loop
                    // below uses the handles in Listmodels directly.
                    if (modelIDs == null || modelIDs.Length == 0)
                    {
                        UI_Out.M_instance.Output("没模板", Color.Red);
                        RunStatic = false;
                        return false;
                    }
                    for (int k = 0; k <= Listmodels.Count - 1; k++)//查找匹配
                    {
                        // Entries without an initialized model are skipped, so untrained templates
                        // do not stop the run.
                        if (Listmodels[k].modelID == null || !Listmodels[k].modelID.IsInitialized())
                            continue;
                        searchImage = standardImage;
                        if (Listmodels[k].ModelRegionType != RegionType.NONE)
                        {
                            if (Listmodels[k].L_regions.Count > 0)
                            {
                                if (Listmodels[k].L_regions[0].getRegion() != null && Listmodels[k].L_regions[0].getRegion().IsInitialized())
                                {
                                    // ReduceDomain keeps full-image coordinates, so hits found
                                    // inside a search ROI are still image positions.
                                    searchImage = standardImage.ReduceDomain(Listmodels[k].L_regions[0].getRegion());
                                    if (showSearchRegion && Listmodels[k].L_regions != null)
                                    {
                                        if (Listmodels[k].L_regions.Count > 0)
                                        {
                                            if (UI_FindModels.Instance.Visible == true)
                                            {
                                                UI_FindModels.Instance.hWindow_Final1.DispObj(Listmodels[k].L_regions[0].getRegion(), "blue");
                                            }
                                            else
                                            {
                                                if (Solution.starfrom)
                                                {
                                                    if (!Operatoolrun)
                                                    {
                                                        GetImageWindowControl().hwc_imageWindow.DispObj(Listmodels[k].L_regions[0].getRegion(), "blue");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Each model is searched for at most one instance, using its own angles
                        // (converted as in training), scale range, minimum score and overlap
                        // limit, with least-squares subpixel refinement, pyramid levels 0 (the
                        // model's own) and greediness 0.9.
                        searchImage.FindScaledShapeModel(
                            Listmodels[k].modelID,
                            (((HTuple)Listmodels[k].startAngle).TupleRad()), (((HTuple)Listmodels[k].angleRange) - Listmodels[k].startAngle).TupleRad(),
                            ((HTuple)Listmodels[k].minScale), ((HTuple)Listmodels[k].maxScale),
                            ((HTuple)Listmodels[k].minScore),
                            1, ((HTuple)Listmodels[k].m_maxover),
                            "least_squares",
                            ((HTuple)0), ((HTuple)0.9), out Row2, out Col2, out Angle2, out Scale2, out Score2);

                        // Hits are appended only while fewer than matchNum have been gathered:
                        // with matchNum 2, model 0's hit gives 1, model 1's hit is appended to
                        // make 2, and model 2's hit is dropped because 2 > 2 fails. Since each
                        // search returns at most one hit, one index k per hit keeps ModelID
                        // parallel to the other tuples.
                        if (Row2.Length > 0 && matchNum > Row.Length)
                        {
                            Row = Row.TupleConcat(Row2);
                            Column = Column.TupleConcat(Col2);
                            Angle = Angle.TupleConcat(Angle2);
                            Score = Score.TupleConcat(Score2);
                            Scale = Scale.TupleConcat(Scale2);
                            ModelID = ModelID.TupleConcat(k);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // On any error the selected entry is retrained, then all handles in modelIDs
                    // are searched at once with the tool-level settings, up to matchNum hits with
                    // overlap limit 0.5; its results replace whatever the loop had gathered.
                    CreateShapemodel();
                    searchImage.FindScaledShapeModels(modelIDs, ((HTuple)startAngle).TupleRad(), (((HTuple)angleRange) - startAngle).TupleRad(), minScale, maxScale, minScore, matchNum, 0.5, "least_squares", 0, 0.9, out Row, out Column, out Angle, out Scale, out Score, out ModelID);
                    Log.SaveError(ex);
                }

                //============================================================================================
                if (UI_FindModels.Instance.Visible == true)
                {
                    UI_FindModels.Instance.hWindow_Final1.HobjectToHimage(standardImage);
                    UI_FindModels.Instance.dgv_matchResult.Rows.Clear();
                }

                if (Row.TupleLength() > 0)
                {
                    HTuple angleDeg;

                    for (int i = 0; i < Row.TupleLength(); i++)
                    {
                        ShapeModelResult shape = new ShapeModelResult();
                        // The stored point's offset from the model ROI center is truncated to
                        // whole pixels and then rotated and moved by the match pose: RowValue 300
                        // with a center row of 250.4 gives an offset of 49, not 49.6. If the model
                        // has no ROI, Row and Col stay at their defaults.
                        if (VectorRow == true) //向量
                        {
                            if (Listmodels[(int)ModelID[i]].M_regions != null && Listmodels[(int)ModelID[i]].M_regions.Count > 0)
                            {
                                totalRegion = Listmodels[(int)ModelID[i]].M_regions[0].getRegion();
                                totalRegion.AreaCenter(out HTuple row0, out HTuple col0);
                                HTuple disu = (int)(RowValue - row0);
                                HTuple disv = (int)(ColValue - col0);
                                HHomMat2D hm2D = new HHomMat2D();
                                hm2D.HomMat2dIdentity();
                                hm2D.VectorAngleToRigid(0, 0, 0, Row[i], Column[i], Angle[i]);
                                hm2D.AffineTransPixel(disu, disv, out HTuple uu, out HTuple vv);
                                shape.Row = uu;
                                shape.Col = vv;
                                HXLDCont cross = new HXLDCont();
                                cross.GenCrossContourXld(uu, vv, 100, 0);
                                if (i == 0)
                                    UI_FindModels.Instance.hWindow_Final1.DispObj(cross, "red");
                                else
                                    UI_FindModels.Instance.hWindow_Final1.DispObj(cross, "green");
                                // These crosses are drawn on the main image window whether or not
                                // the form is visible, the first hit in red and the rest in green.
                                if (i == 0)
                                    GetImageWindowControl().hwc_imageWindow.DispObj(cross, "red");
                                else
                                    GetImageWindowControl().hwc_imageWindow.DispObj(cross, "green");
                            }
                        }
                        else //非向量
                        {
                            // Without the stored-point mode the match position itself is used,
                            // rounded to three decimals.
                            shape.Row = Math.Round(Row[i].D, 3);
                            shape.Col = Math.Round(Column[i].D, 3);
                        }
                        // Angle keeps HALCON's radians and DegAngle holds degrees: 0.5236 rad
                        // gives 30.0.
                        HOperatorSet.TupleDeg(Angle[i], out angleDeg);
                        shape.Angle = Math.Round(Angle[i].D, 3);
                        shape.DegAngle = Math.Round(angleDeg.D, 3);
                        shape.Score = Math.Round(Score[i].D, 3);
                        shape.Scale = Math.Round(Scale[i].D, 3);
                        shape.Modelid = (int)ModelID[i];

                        allRes.Add(shape);
                    }
                    //对检测到的坐标排序
                    if (sortMode == SortMode.X)
                    {
                        // First pass moves hits by row: a later hit more than spanPixelNum/2 rows
                        // above is swapped forward. With the default 100, rows 300 and 200 swap,
                        // while 230 and 200 do not and are treated as the same row band.
                        for (int i = 0; i < allRes.Count; i++)
                        {
                            for (int j = i + 1; j < allRes.Count; j++)
                            {
                                if ((allRes[i].Row - allRes[j].Row) > spanPixelNum / 2)
                                {
                                    var temp = allRes[i];
                                    allRes[i] = allRes[j];
                                    allRes[j] = temp;
                                }
                            }
                        }
                        // Second pass orders by column only within a row band: two hits swap when
                        // the earlier one lies more than 50 columns to the right and their rows
                        // differ by less than 50 (with spanPixelNum 100).
                        for (int i = 0; i < allRes.Count; i++)
                        {
                            for (int j = i + 1; j < allRes.Count; j++)
                            {
                                if ((allRes[i].Col - allRes[j].Col) > spanPixelNum / 2 && Math.Abs(allRes[i].Row - allRes[j].Row) < spanPixelNum / 2)
                                {
                                    var temp = allRes[i];
                                    allRes[i] = allRes[j];
                                    allRes[j] = temp;
                                }
                            }
                        }
                    }
                    else if (sortMode == SortMode.Score)
                    {
                        // Swaps whenever a later hit scores higher, leaving the highest scores
                        // first.
                        for (int i = 0; i < allRes.Count - 1; i++)
                        {
                            for (int j = i + 1; j < allRes.Count; j++)
                            {
                                if (allRes[i].Score < allRes[j].Score)
                                {
                                    var temp = allRes[i];
                                    allRes[i] = allRes[j];
                                    allRes[j] = temp;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Any other sort mode uses the same row-band then column ordering as
                        // SortMode.X.
                        for (int i = 0; i < allRes.Count; i++)
                        {
                            for (int j = i + 1; j < allRes.Count; j++)
                            {
                                if ((allRes[i].Row - allRes[j].Row) > spanPixelNum / 2)
                                {
                                    var temp = allRes[i];
                                    allRes[i] = allRes[j];
                                    allRes[j] = temp;
                                }
                            }
                        }
                        for (int i = 0; i < allRes.Count; i++)
                        {
                            for (int j = i + 1; j < allRes.Count; j++)
                            {
                                if ((allRes[i].Col - allRes[j].Col) > spanPixelNum / 2 && Math.Abs(allRes[i].Row - allRes[j].Row) < spanPixelNum / 2)
                                {
                                    var temp = allRes[i];
                                    allRes[i] = allRes[j];
                                    allRes[j] = temp;
                                }
                            }
                        }
                    }
                }

                // L_result is rebuilt in the sorted order from the unrounded ShapeModelResult
                // values, each rounded to three decimals.
                if (L_result.Count != 0)
                    L_result.Clear();
                for (int i = 0; i < allRes.Count; i++)
                {
                    XYU xYU = new XYU();
                    xYU.Point.X = Math.Round(allRes[i].Row, 3);
                    xYU.Point.Y = Math.Round(allRes[i].Col, 3);
                    xYU.U = Math.Round(allRes[i].Angle, 3);
                    L_result.Add(xYU);
                }
                for (int i = 0; i < allRes.Count; i++)
                {
                    UI_FindModels.Instance.hWindow_Final1.getHWindowControl().HalconWindow.SetLineStyle(new HTuple());
                    if (showFeature)
                    {
                        // The model contour is scaled about the origin by the match scale, moved
                        // to the match point and rotated about that point: scale 1.1 at (812.4,
                        // 640.1) with angle 0.2 rad enlarges it by 10 % around its origin, shifts
                        // it there, then turns it by 0.2 rad around that point.
                        HXLDCont modelContours = Listmodels[allRes[i].Modelid].modelID.GetShapeModelContours(1);
                        HHomMat2D homMat2D = new HHomMat2D();
                        homMat2D.HomMat2dIdentity();
                        homMat2D = homMat2D.HomMat2dScale(allRes[i].Scale, allRes[i].Scale, 0, 0);
                        homMat2D = homMat2D.HomMat2dTranslate(allRes[i].Row, allRes[i].Col);
                        homMat2D = homMat2D.HomMat2dRotate(allRes[i].Angle, allRes[i].Row, allRes[i].Col);
                        HXLDCont hXLD = modelContours.AffineTransContourXld(homMat2D);
                        // With the form open the contour goes to the form; otherwise it goes to
                        // the main image window only when Solution.starfrom is set and
                        // Operatoolrun is false.
                        if (UI_FindModels.Instance.Visible == true)
                            UI_FindModels.Instance.hWindow_Final1.DispObj(hXLD, "red");
                        else
                        {
                            if (Solution.starfrom)
                            {
                                if (!Operatoolrun)
                                {
                                    GetImageWindowControl().hwc_imageWindow.DispObj(hXLD, "red");
                                }
                            }
                        }
                        if (UI_FindModels.Instance.Visible == true)
                            UI_FindModels.Instance.hWindow_Final1.DispObj(hXLD, "red");
                        // A copy of each drawn contour is collected for the 模板特征数组 output, so that
                        // output is empty when showFeature is off.
                        HXLD hXLD1 = new HXLD(hXLD);
                        list.Add(hXLD1);
                    }
                    // Grid columns are 0 the 1-based rank, 1 the Listmodels index, 2 the score, 3
                    // row, 4 column and 5 the angle in radians; ClickResultDgv reads them back by
                    // these positions.
                    if (UI_FindModels.Instance.Visible == true)
                    {
                        int n = UI_FindModels.Instance.dgv_matchResult.Rows.Add();
                        UI_FindModels.Instance.dgv_matchResult.Rows[n].Cells[0].Value = i + 1;
                        UI_FindModels.Instance.dgv_matchResult.Rows[n].Cells[1].Value = allRes[i].Modelid;
                        UI_FindModels.Instance.dgv_matchResult.Rows[n].Cells[2].Value = Math.Round(allRes[i].Score, 3);
                        UI_FindModels.Instance.dgv_matchResult.Rows[n].Cells[3].Value = Math.Round(allRes[i].Row, 3);
                        UI_FindModels.Instance.dgv_matchResult.Rows[n].Cells[4].Value = Math.Round(allRes[i].Col, 3);
                        UI_FindModels.Instance.dgv_matchResult.Rows[n].Cells[5].Value = Math.Round(allRes[i].Angle, 3);
                        Application.DoEvents();
                    }
                    if (showTemplate)
                    {
                        // A hit whose model has no stored model ROI ends the run here with false,
                        // before any outputs are written.
                        if (Listmodels[allRes[i].Modelid].M_regions != null && Listmodels[allRes[i].Modelid].M_regions.Count > 0)
                            totalRegion = Listmodels[allRes[i].Modelid].M_regions[0].getRegion();
                        else
                            return false;
                        totalRegion.AreaCenter(out HTuple row0, out HTuple col0);
                        HHomMat2D hm2D = new HHomMat2D();
                        hm2D.HomMat2dIdentity();


                        hm2D = hm2D.HomMat2dTranslate(-row0, -col0);
                        double angle = Math.Round(allRes[i].Angle, 3);
                        hm2D = hm2D.HomMat2dRotate(angle, 0, 0);
                        hm2D = hm2D.HomMat2dTranslate(allRes[i].Row, allRes[i].Col);
                        HRegion transedRegion = totalRegion.AffineTransRegion(hm2D, "nearest_neighbor");
                        outRegionlist.Add(transedRegion);
                        if (UI_FindModels.Instance.Visible == true)
                        {
                            UI_FindModels.Instance.hWindow_Final1.viewWindow.displayHobject(transedRegion, "green");
                        }
                        else
                        {
                            if (Solution.starfrom)
                            {
                                try
                                {
                                    if (!Operatoolrun)
                                    {
                                        GetImageWindowControl().hwc_imageWindow.DispObj(transedRegion, "green");
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    if (showCross || showIndex)
                    {
                        // This reads the model ROI without checking that it exists.
                        totalRegion = Listmodels[allRes[i].Modelid].M_regions[0].getRegion();
                        totalRegion.AreaCenter(out HTuple row0, out HTuple col0);//求面积的中心坐标
                        HHomMat2D hm2D = new HHomMat2D();
                        hm2D.HomMat2dIdentity();
                        hm2D = hm2D.HomMat2dTranslate(-row0, -col0);
                        double angle = Math.Round(allRes[i].Angle, 3);
                        hm2D = hm2D.HomMat2dRotate(angle, 0, 0);
                        hm2D = hm2D.HomMat2dTranslate(allRes[i].Row, allRes[i].Col);
                        SetColor(jobName, "blue");
                        // Because the ROI center was first moved to the origin, and rotating about
                        // the origin leaves it at (0, 0), it lands exactly on the match point: a
                        // center at (250, 300) ends at the hit's row and column.
                        row0 = hm2D.AffineTransPoint2d(row0, col0, out col0);//十字位置偏移
                        HXLDCont cross = new HXLDCont();
                        if (Solution.starfrom)
                        {
                            if (!Operatoolrun)
                            {
                                HTuple row1, column1, row2, column2;
                                GetImageWindowControl().hwc_imageWindow.getHWindowControl().HalconWindow.GetPart(out row1, out column1, out row2, out column2);
                                // The cross size follows the visible part of the window: rows 0 to
                                // 899 shown give 899 / 90 + 1, about 11 pixels, so it stays
                                // readable at any zoom.
                                cross.GenCrossContourXld(row0, col0, new HTuple((row2 - row1) / 90.0 + 1), new HTuple(allRes[i].Angle));
                                HXLD hXLD = new HXLD(cross);
                                hXLDList.Add(hXLD);
                                int x = (int)row0.D;
                                int y = (int)col0.D;
                                if (UI_FindModels.Instance.Visible == true)//是否显示前窗口
                                {
                                    if (showCross) UI_FindModels.Instance.hWindow_Final1.DispObj(cross, "blue");
                                    if (showIndex)
                                    {
                                        // The rank label is placed 20 pixels below and right of
                                        // the cross center, numbered from 1 in sorted order.
                                        UI_FindModels.Instance.hWindow_Final1.Dispstr(x + 20, y + 20, "blue", 20, "微软雅黑", (i + 1).ToString(), "image");
                                    }
                                }
                                else
                                {
                                    if (Solution.starfrom)
                                    {
                                        if (!Operatoolrun)
                                        {
                                            if (showCross) GetImageWindowControl().hwc_imageWindow.DispObj(cross, "blue");
                                        }
                                    }
                                    if (UI_FindModels.Instance.Visible == true)
                                        UI_FindModels.Instance.hWindow_Final1.DispObj(cross, "blue");
                                    if (showIndex)
                                    {
                                        if (!Operatoolrun)
                                        {
                                            GetImageWindowControl().hwc_imageWindow.Dispstr(x + 20, y + 20, "blue", 20, "微软雅黑", (i + 1).ToString(), "image");
                                        }//在检测到的标记点旁边写序号
                                    }
                                    if (UI_FindModels.Instance.Visible == true)
                                    {
                                        UI_FindModels.Instance.hWindow_Final1.Dispstr(x + 20, y + 20, "blue", 20, "微软雅黑", (i + 1).ToString(), "image");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without Solution.starfrom nothing is displayed; instead a cross plus
                            // two short arrow strokes are built for each hit and only collected
                            // for the 模板识别重心 output.
                            if (standardImage != null & standardImage.IsInitialized())
                            {
                                int image_Width = 0, image_Height = 0;
                                standardImage.GetImageSize(out image_Width, out image_Height);
                                // Sizes use integer division of the image width: 2448 pixels wide
                                // gives a cross size of 48 and strokes of 24, and widths below 50
                                // give a cross size of 0.
                                cross.GenCrossContourXld(row0, col0, image_Width / 50, new HTuple(allRes[i].Angle));
                                HTuple rows, cols;
                                cross.GetContourXld(out rows, out cols);

                                HTuple rows2 = new HTuple();
                                HTuple cols2 = new HTuple();
                                HTuple rows3 = new HTuple();
                                HTuple cols3 = new HTuple();

                                HXLDCont hXLDCont1 = new HXLDCont();
                                HXLDCont hXLDCont2 = new HXLDCont();


                                // The two strokes start at the point with index 4 of the cross
                                // contour and point along DegAngle plus and minus 30°, forming a
                                // head that shows the match orientation.
                                double[] mStartPoint = new double[] { (double)rows[4], (double)cols[4] };
                                double[] mEndPoint = GetEndPointByTrigonometric(30 + allRes[i].DegAngle, mStartPoint, image_Width / 100);
                                rows2 = rows2.TupleConcat(mEndPoint[0], rows[4]);
                                cols2 = cols2.TupleConcat(mEndPoint[1], cols[4]);

                                double[] mStartPoint2 = new double[] { (double)rows[4], (double)cols[4] };
                                double[] mEndPoint1 = GetEndPointByTrigonometric(allRes[i].DegAngle - 30, mStartPoint2, image_Width / 100);
                                rows3 = rows3.TupleConcat(mEndPoint1[0], rows[4]);
                                cols3 = cols3.TupleConcat(mEndPoint1[1], cols[4]);
                                // Each stroke is a two-point polygon from its computed end back to
                                // the shared start point.
                                hXLDCont2.GenContourPolygonXld(rows3, cols3);
                                hXLDCont1.GenContourPolygonXld(rows2, cols2);

                                HXLD hXLD = new HXLD(cross);
                                HXLD hXLD1 = new HXLD(hXLDCont1);
                                HXLD hXLD2 = new HXLD(hXLDCont2);

                                // Three contours per hit are added: the cross and both strokes.
                                hXLDList.Add(hXLD);
                                hXLDList.Add(hXLD1);
                                hXLDList.Add(hXLD2);
                            }
                        }
                    }
                }
                // With no hits L_result gets one zero placeholder and the run fails before any
                // output parameter is written, so earlier outputs stay as they were.
                if (L_result.Count == 0)
                {
                    XYU xYU = new XYU();
                    xYU.Point.X = 0;
                    xYU.Point.Y = 0;
                    xYU.U = 0;
                    L_result.Add(xYU);
                    RunStatic = false;
                    return false;
                }
                // The single-value outputs describe only the first result in sorted order.
                AddOutPutParam("X坐标", DataType.Double.ToString(), allRes[0].Row);
                AddOutPutParam("Y坐标", DataType.Double.ToString(), allRes[0].Col);
                AddOutPutParam("角度Deg", DataType.Double.ToString(), allRes[0].DegAngle);
                AddOutPutParam("分数", DataType.Double.ToString(), allRes[0].Score);
                // 个数 is the total number of hits, while the other single values come from the
                // first one only.
                AddOutPutParam("个数", DataType.Int.ToString(), allRes.Count);
                AddOutPutParam("模板序号", DataType.Int.ToString(), allRes[0].Modelid);

                // The arrays hold every hit in sorted order; index i in each array refers to the
                // same hit.
                var row = new double[allRes.Count()];
                var col = new double[allRes.Count()];
                var angles = new double[allRes.Count()];
                var score = new double[allRes.Count()];
                var scale = new double[allRes.Count()];
                var id = new int[allRes.Count()];

                for (int i = 0; i < allRes.Count; i++)
                {
                    // A new CommonResult is made per hit; its Q_Angle is in degrees, while the
                    // 弧度数组 output holds radians.
                    commonResult = new CommonResult();
                    row[i] = allRes[i].Row;
                    col[i] = allRes[i].Col;
                    angles[i] = allRes[i].Angle;
                    score[i] = allRes[i].Score;
                    scale[i] = allRes[i].Scale;
                    id[i] = allRes[i].Modelid;

                    commonResult.ProjectId = ModuleParam.ProjectID;
                    commonResult.Tooltype = ModuleParam.tooltype;
                    commonResult.Q_ROW = allRes[i].Row;
                    commonResult.Q_COL = allRes[i].Col;
                    commonResult.Q_Angle = allRes[i].DegAngle;
                    commonResult.Q_Socre = allRes[i].Score;
                    commonResult.Q_Scale = allRes[i].Scale;
                    commonResult.ModelNum = allRes[i].Modelid;
                    ResultsList.Add(commonResult);

                }
                // The key is pointed at ResultsList so the job always exposes this run's list,
                // even if GETIMAGE found a different list stored under the name.
                unitCell.ResultsDic[ModuleParam.ModuleName] = ResultsList;
                AddOutPutParam("X数组", DataType.DoubleArray.ToString(), row);
                AddOutPutParam("Y数组", DataType.DoubleArray.ToString(), col);
                AddOutPutParam("弧度数组", DataType.DoubleArray.ToString(), angles);
                AddOutPutParam("分数数组", DataType.DoubleArray.ToString(), score);
                AddOutPutParam("比例数组", DataType.DoubleArray.ToString(), scale);
                AddOutPutParam("模板数组", DataType.IntArray.ToString(), id);
                // 点位置 is the first sorted hit and 点位置集合 the whole L_result list.
                AddOutPutParam("点位置", DataType.XYU.ToString(), L_result[0]);
                AddOutPutParam("点位置集合", DataType.XYU.ToString(), L_result);
                AddOutPutParam("模板特征数组", DataType.HXLDArray.ToString(), list);
                AddOutPutParam("模板识别重心", DataType.HXLDContArray.ToString(), hXLDList);
                AddOutPutParam("模块运行状态", DataType.Boolean.ToString(), true);
                return true;
            }
            catch (Exception ex)
            {
                // Errors anywhere in the run mark the module as failed in its outputs, log the
                // exception and return false.
                AddOutPutParam("模块运行状态", DataType.Boolean.ToString(), false);
                Log.SaveError(ex);
                RunStatic = false;
                return false;
            }
        }
    }
}
