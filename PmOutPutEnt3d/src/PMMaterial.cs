/*
 * Plain data holders for a rendered material. Reflectivity, Map and four sub-material classes each
 * keep a few values behind get/set properties, with no validation. PMMatrial groups one of each,
 * plus a name and a dye color. Nothing is computed: the only behavior is ToString, where each
 * composite class calls its parts' ToString and prints "null" for any part that was never set.
 * Parts are held by reference, so a Map assigned to several materials is shared and a change made
 * through one is seen by all.
 */
namespace PmOutPutEnt3d
{
    public  class Reflectivity
    {
        /// <summary>
        /// deg0 goes to Direct and deg90 to Tilt, in that order, and no range is checked.
        /// </summary>
        public Reflectivity(double deg0 ,double deg90){
            Direct = deg0;
            Tilt = deg90;
        }
        private double direct;

        public double Direct
        {
            get { return direct; }
            set { direct = value; }
        }
        private double tilt;

        public double Tilt
        {
            get { return tilt; }
            set { tilt = value; }
        }
        /// <summary>
        /// Example: new Reflectivity(0.5, 0.8) prints "Direct:[0.5],Tilt:[0.8]". string.Format uses
        /// the current culture, so the decimal separator can differ between machines.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Direct:[{0}],Tilt:[{1}]", Direct,Tilt);
        }
    }
    /// <summary>
    /// 贴图
    /// </summary>
    public  class Map
    {
        /// <summary>
        /// All four values are stored as given. A null path is accepted, and ToString then shows an
        /// empty bracket because string.Format turns a null argument into empty text.
        /// </summary>
        public Map(string _path,double _brightPercent,double _scaleU,double _scaleV){
            Path = _path;
            BrightPercent = _brightPercent;
            ScaleU = _scaleU;
            ScaleV = _scaleV;
        }
        /// <summary>
        /// 路径
        /// </summary>
        private string path;

        public string Path
        {
            get { return path; }
            set { path = value; }
        }
        /// <summary>
        /// 亮度百分比
        /// </summary>
        private double brightPercent;

        public double BrightPercent
        {
            get { return brightPercent; }
            set { brightPercent = value; }
        }
        /// <summary>
        /// 缩放u
        /// </summary>
        private double scaleU;

        public double ScaleU
        {
            get { return scaleU; }
            set { scaleU = value; }
        }
        /// <summary>
        /// 缩放v
        /// </summary>
        private double scaleV;

        public double ScaleV
        {
            get { return scaleV; }
            set { scaleV = value; }
        }
        /// <summary>
        /// Example: new Map("a.png", 50, 1, 2) prints
        /// "Path:[a.png],BrightPercent:[50],ScaleU:[1],ScaleV:[2]".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Path:[{0}],BrightPercent:[{1}],ScaleU:[{2}],ScaleV:[{3}]", Path, BrightPercent, ScaleU, ScaleV);
        }
    }
    /// <summary>
    /// 常规材质
    /// </summary>
    public  class CommonMatrial
    {
        /// <summary>
        /// 颜色
        /// </summary>
        private RGB color;

        public RGB Color
        {
            get { return color; }
            set { color = value; }
        }
        /// <summary>
        /// 图像褪色百分比
        /// </summary>
        private double txtureFadePercent;

        public double TxtureFadePercent
        {
            get { return txtureFadePercent; }
            set { txtureFadePercent = value; }
        }
        /// <summary>
        /// 光泽度百分比
        /// </summary>
        private double glossPercent;

        public double GlossPercent
        {
            get { return glossPercent; }
            set { glossPercent = value; }
        }
        /// <summary>
        /// 高光类型
        /// </summary>
        private HightLightType hightlightType;

        public HightLightType HightlightType
        {
            get { return hightlightType; }
            set { hightlightType = value; }
        }
        /// <summary>
        /// Stays null until assigned, since there is no constructor, and ToString checks for that.
        /// </summary>
        private Map texture;

        public Map Texture
        {
            get { return texture; }
            set { texture = value; }
        }
        /// <summary>
        /// Color and Texture are null-checked and print "null" when unset. HightlightType is
        /// formatted directly, without a check.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Color:[{0}],TxtureFadePercent:[{1}],GlossPercent:[{2}],HightlightType:[{3}],Texture:[{4}]", Color!=null? Color.ToString():"null", TxtureFadePercent, GlossPercent, HightlightType.ToString(),Texture!=null? Texture.ToString():"null");
        }
    }
    /// <summary>
    /// 纹理材质
    /// </summary>
    public  class TextureMatrial
    {
        /// <summary>
        /// 贴图1
        /// </summary>
        private Map texture;

        public Map Texture
        {
            get { return texture; }
            set { texture = value; }
        }

        /// <summary>
        /// A TextureMatrial whose Texture was never set prints "Texture:[null]".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Texture:[{0}]", Texture != null ? Texture.ToString() : "null");
        }
    
    }
    /// <summary>
    /// 法线材质
    /// </summary>
    public class NormalMatrial
    {
        private double normalTextureHight;

        public double NormalTextureHight
        {
            get { return normalTextureHight; }
            set { normalTextureHight = value; }
        }
        private Map texture;

        public Map Texture
        {
            get { return texture; }
            set { texture = value; }
        }
        /// <summary>
        /// Unlike the other parts, this one uses no brackets and splits its two values with a
        /// carriage return, so a PMMatrial dump runs onto an extra line here.
        /// </summary>
        public override string ToString()
        {
            return string.Format("NormalTextureHight:{0},\rTexture:{1}", NormalTextureHight,Texture!=null?Texture.ToString():"null");
        }
    }
    /// <summary>
    /// 透明材质
    /// </summary>
    public  class TransparencyMatrial
    {
        private double transparency;

        public double Transparency
        {
            get { return transparency; }
            set { transparency = value; }
        }
        private double generic_transparency_image_fade;

        public double Generic_transparency_image_fade
        {
            get { return generic_transparency_image_fade; }
            set { generic_transparency_image_fade = value; }
        }
        private double generic_refraction_translucency_weight;

        public double Generic_refraction_translucency_weight
        {
            get { return generic_refraction_translucency_weight; }
            set { generic_refraction_translucency_weight = value; }
        }
        private double generic_refraction_index;

        public double Generic_refraction_index
        {
            get { return generic_refraction_index; }
            set { generic_refraction_index = value; }
        }
        /// <summary>
        /// 贴图1
        /// </summary>
        private Map texture;

        public Map Texture
        {
            get { return texture; }
            set { texture = value; }
        }

        /// <summary>
        /// Texture prints first although it is declared last. The three generic values follow in
        /// declaration order, with Chinese labels for image fade, translucency weight and
        /// refraction index.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Texture:[{0}],Transparency:[{1}],图像褪色:[{2}],半透明度:[{3}],折射率:[{4}]",
                Texture != null ? Texture.ToString() : "null", Transparency, Generic_transparency_image_fade, Generic_refraction_translucency_weight, Generic_refraction_index);
        }
    }
    /// <summary>
    /// There is no constructor, so a new instance has every part and color null and Name null.
    /// Callers must assign each part they need before reading its members.
    /// </summary>
    public  class PMMatrial
    {
        /// <summary>
        /// 材质名称
        /// </summary>
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// 常规材质
        /// </summary>
        private CommonMatrial commonMatrial;

        /// <summary>
        /// The property name differs in case from the field and from the type. A rename must keep
        /// the casing callers use.
        /// </summary>
        public CommonMatrial Commonmatrial
        {
            get { return commonMatrial; }
            set { commonMatrial = value; }
        }
        /// <summary>
        /// 纹理材质
        /// </summary>
        private TextureMatrial texturematrial;

        public TextureMatrial Texturematrial
        {
            get { return texturematrial; }
            set { texturematrial = value; }
        }
        /// <summary>
        /// 反射属性
        /// </summary>
        private Reflectivity reflectivity;

        public Reflectivity Reflectivity
        {
            get { return reflectivity; }
            set { reflectivity = value; }
        }
        /// <summary>
        /// 法线材质
        /// </summary>
        private NormalMatrial normalmatrial;

        public NormalMatrial Normalmatrial
        {
            get { return normalmatrial; }
            set { normalmatrial = value; }
        }
        /// <summary>
        /// 透明材质
        /// </summary>
        private TransparencyMatrial transparencyMatrial;

        public TransparencyMatrial TransparencyMatrial
        {
            get { return transparencyMatrial; }
            set { transparencyMatrial = value; }
        }
        /// <summary>
        /// 染色
        /// </summary>
        private RGB dyeing;

        /// <summary>
        /// Stored independently of CommonMatrial.Color, and nothing here combines the two colors.
        /// </summary>
        public RGB Dyeing
        {
            get { return dyeing; }
            set { dyeing = value; }
        }
        /// <summary>
        /// Each part after Name starts on a new line through a carriage return. Any null part
        /// prints "null", while a null Name prints as empty text, because string.Format formats a
        /// null argument as an empty string.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Name:{0}\rCommonmatrial:{1},\rTexturematrial:{2},\rreflectivity:{3},\rNormalmatrial:{4},\rTransparencyMatrial:{5},\rDyeing:{6}", 
                Name, Commonmatrial!=null?Commonmatrial.ToString():"null",Texturematrial!=null?Texturematrial.ToString():"null", this.Reflectivity != null ? this.Reflectivity.ToString() :"null",Normalmatrial!=null?Normalmatrial.ToString():"null", TransparencyMatrial!=null?TransparencyMatrial.ToString():"null", Dyeing!=null?Dyeing.ToString():"null");
        }
    }
}
