/*
 * Holds the settings and HALCON objects for one shape-matching template, identified by an integer
 * index that also becomes its default name. The constructor fills each parameter with a default
 * value, such as scale 0.8 to 1.2, minimum score 0.5 and one match. It also creates an empty
 * HShapeModel and empty ROI lists, and seeds the brush regions with a small circle. The properties
 * are plain get/set wrappers over the private fields, so any value a caller assigns is stored
 * unchecked. Before serialization a hook drops a model handle that was never initialized, and the
 * found contour is excluded from serialized state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using HalconDotNet;
using ViewWindow.Model   ;

namespace ZenviNo
{
    [Serializable]
    public class Models
    {

        /// <summary>
        /// Set once by the constructor and turned into the default name, so index 3 gives Modelname
        /// "3"; renaming later leaves index unchanged.
        /// </summary>
        internal int index;
        private string _Modelname;

        private MatchMode _matchMode;
        private double _minScale;
        private double _maxScale;
        private int _starnum;
        private int _endnum;
       
        /// <summary>
        /// Starts as an empty HShapeModel, but the serializing hook can set it to null, so readers
        /// should allow for null.
        /// </summary>
        internal HShapeModel modelID; 


        private RegionType _ModelRegionType;
        private int _spanPixelNum;
        private int _Contrast;
        private bool _AutoContrast;
        private bool _AutoMincontrast;
        private bool _Autoanglestep;
        private int _MinContrast;
        private double _minScore;
        private int _matchNum;
        private double _startAngle;
        private double _angleRange;
        private double _angleStep;
        private double _greediness;
        private int _numlevel;
        private double _maxover;
        private string _subpixel;
        private string _optimization;
        private string _polarity;
        internal List<ROI> M_regions;
        internal List<ROI> L_regions;
        /// <summary>
        /// Applies only to the contour field directly below; the image and region fields after it
        /// carry no such attribute and remain part of the serialized state.
        /// </summary>
        [NonSerialized]
        internal HXLDCont contour;    //最后找到的图案边缘
        internal HImage Modelimage;
        internal HRegion brush_region;
        internal HRegion final_region;
        internal HRegion brush_region111;

        /// <summary>
        /// Starts false and is not changed by any member shown here.
        /// </summary>
        internal bool Numtype = false;

        public Models(int _index, HImage image)
        {
            this.index = _index;

            // Applied after index is stored, so the name always mirrors the index at construction
            // time.
            Modelname = index.ToString();

            minScale = 0.8;
            matchMode =MatchMode.ShapeModel;
            maxScale = 1.2;
            starnum = 4;
            endnum = -2;



            ModelRegionType = RegionType.CIRCLE;
            spanPixelNum = 100;
            Contrast = 10;
            AutoContrast = true;
            AutoMincontrast = true;
            Autoanglestep = true;
            MinContrast = 40;
            minScore = 0.5;
            matchNum = 1;
            startAngle = -30.0;
            angleRange = 30.0;
            angleStep = 0.0175;
            this.m_greediness = 0.9;
            this.numlevel = 4;
            this.m_maxover = 0.5;
            subpixel = "'least_squares'";
            Optimization = "auto";
            polarity = "use_polarity";
            this.modelID = new HShapeModel();
            M_regions = new List<ROI>();
            L_regions = new List<ROI>();

            Modelimage = image;
            HRegion circle = new HRegion();
            brush_region = new HRegion();
            final_region = new HRegion();
            brush_region111 = new HRegion();

            // Circle centered at row 20, column 20 with radius 12, used as the starting brush
            // shape.
            circle.GenCircle(20, 20, 12);
            // Both brush_region and brush_region111 end up referring to this one circle object,
            // replacing the empty regions made above, so changing either in place changes the
            // other.
            this.brush_region = circle;
            // final_region starts as an empty object rather than an unset region.
            this.final_region.GenEmptyObj();
            this.brush_region111 = circle;
        }

        public string Modelname
        {
            get => _Modelname; set => _Modelname = value;
        }
        public double minScale
        {
            get => _minScale; set => _minScale = value;
        }
        public MatchMode matchMode
        {
            get => _matchMode; set => _matchMode = value;

        }
        public double maxScale
        {
            get => _maxScale; set => _maxScale = value;
        }
        public int starnum
        {
            get => _starnum; set => _starnum = value;
        }
        public int endnum
        {
            get => _endnum; set => _endnum = value;
        }

        public RegionType ModelRegionType
        {
            get => _ModelRegionType; set => _ModelRegionType = value;
        }
        public int spanPixelNum
        {
            get => _spanPixelNum; set => _spanPixelNum = value;
        }
        public int Contrast
        {
            get => _Contrast; set => _Contrast = value;
        }
        public bool AutoContrast
        {
            get => _AutoContrast; set => _AutoContrast = value;
        }
        public bool AutoMincontrast
        {
            get => _AutoMincontrast; set => _AutoMincontrast = value;
        }
        public bool Autoanglestep
        {
            get => _Autoanglestep; set => _Autoanglestep = value;
        }

        public int MinContrast
        {
            get => _MinContrast; set => _MinContrast = value;
        }
        public double minScore
        {
            get => _minScore; set => _minScore = value;
        }

        public int matchNum
        {
            get => _matchNum; set => _matchNum = value;
        }
        public double startAngle
        {
            get => _startAngle; set => _startAngle = value;
        }
        public double angleRange
        {
            get => _angleRange; set => _angleRange = value;
        }
        public double angleStep
        {
            get => _angleStep; set => _angleStep = value;
        }
        public double m_greediness
        {
            get => _greediness; set => _greediness = value;
        }
        public int numlevel
        {
            get => _numlevel; set => _numlevel = value;
        }
        public double m_maxover
        {
            get => _maxover; set => _maxover = value;
        }
        public string subpixel
        {
            get => _subpixel; set => _subpixel = value;
        }
        public string Optimization
        {
            get => _optimization; set => _optimization = value;
        }
        public string polarity
        {
            get => _polarity; set => _polarity = value;
        }

        /// <summary>
        /// Runs before the object is written. If a handle exists but IsInitialized reports false,
        /// the field is nulled so no empty model is stored. That null stays on the live object
        /// afterwards. Any exception is swallowed so serialization goes on.
        /// </summary>
        [OnSerializing]
        internal void OnSerializingMethod(StreamingContext context)
        {
            try
            {
                if (this.modelID != null)
                {
                    if (!this.modelID.IsInitialized())
                    {
                        this.modelID = null;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Called after writing finishes; it currently does nothing, so a handle nulled before
        /// serialization is not restored.
        /// </summary>
        [OnSerialized]
        internal void OnSerializedMethod(StreamingContext context)
        { }
       
    }
}
