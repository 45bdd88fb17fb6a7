/*
 * Reads Revit material appearance assets into the program's material model and resolves texture
 * file paths; it also converts between feet and millimetres and packs, unpacks or formats colours
 * and element descriptions. DumpMaterialAsset finds a material's rendering asset, falling back to
 * a caller-supplied list, and hands it to ReadAsset2. ReadAsset2 uses the name-matching lookup
 * helpers to reach connected sub-assets and calls ReadTexture on each. ReadTexture turns a
 * sub-asset into a Map, using GetFullPath to find an existing file and converfoot to express
 * real-world scales in feet. ReadAsset is a separate single pass that stops at the first unified
 * bitmap it meets. The only shared state is the static unit factors, which converfoot reads.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace PmOutPutEnt3d
{
    /// <summary>
    /// Static helpers only, apart from the two instance methods at the end; callers use the class
    /// without creating it.
    /// </summary>
    class Util
    {
        /// <summary>
        /// Each factor is how many of a unit make one foot; converfoot takes their reciprocals to
        /// get feet per unit.
        /// </summary>
        public static double meterPerFoot = 0.3048;
        public static double centimeterPerFoot = 30.48;
        public static double millimeterPerFoot = 304.8;
        public static double inchPerFoot = 12;

        /// <summary>
        /// iLevel is 1-based and picks one '|'-separated alternative, so it must lie between 1 and
        /// the number of segments. Example: "1\Mats\brick.png|2\Mats\brick.png" with iLevel 1 gives
        /// "1\Mats\brick.png". That has no colon, so the 7-character "1\Mats\" prefix is removed
        /// and the result is sTextureMainDir + "\brick.png".
        /// </summary>
        public static void TryBuildTexturePath(int iLevel, string sTextureMainDir, ref string sTextureName)
        {
            // Forward slashes become backslashes first, so the later prefix and colon checks see
            // one separator style. The second replace makes a single pass over doubled
            // backslashes.
            sTextureName = sTextureName.Replace("/", @"\");
            sTextureName = sTextureName.Replace(@"\\", @"\");
            string[] sTextureNames = sTextureName.Split('|');
            if (sTextureNames.Length > 1)
            {
                sTextureName = sTextureNames[iLevel - 1];
                var colonIndex = sTextureName.IndexOf(':');
                // A colon at index 1 or later, as in a drive letter, marks an absolute path that
                // is left as is. A missing colon (-1) or a leading colon (0) is treated as
                // relative and gets the main directory.
                if (colonIndex <= 0)
                {
                    // Only a prefix at index 0 is removed; the same text further inside the name
                    // is kept.
                    var indx = sTextureName.IndexOf("1\\Mats\\");
                    if (indx == 0)
                    {
                        sTextureName = sTextureName.Remove(0, 7);
                    }
                    sTextureName = sTextureMainDir + "\\" + sTextureName;
                }

            }
            else
            {
                var colonIndex = sTextureName.IndexOf(':');
                if (colonIndex <= 0)
                {
                    // The single-name branch concatenates with no separator, so sTextureMainDir
                    // must already end with one here, unlike the '|' branch, which adds "\".
                    sTextureName = sTextureMainDir + sTextureName;
                }
            }
        }

        /// <summary>
        /// Returns at once for a null asset. Otherwise it sorts the properties by name and reads
        /// each one's parameterless Value property through reflection.
        /// </summary>
        public static void TestAssetInfo(Asset curAsset)
        {
            if (curAsset == null) return;

            List<AssetProperty> props = new List<AssetProperty>();
            for (int ia = 0; ia < curAsset.Size; ia++)
            {
                var assetProperty = curAsset[ia];
                props.Add(assetProperty);
            }
            props = props.OrderBy(ap => ap.Name).ToList();
            for (int ia = 0; ia < props.Count; ia++)
            {
                var assetProperty = props[ia];
                var typ = assetProperty.GetType();
                object valueObj = null;
                // Reflection can throw for some property types. The exception is turned into a
                // "TypeName-Message" string so the loop goes on to the next property.
                try
                {
                    var piValue = typ.GetProperty("Value");
                    if (piValue != null && piValue.GetIndexParameters().Length == 0)
                    {
                        valueObj = piValue.GetValue(assetProperty);
                    }
                    else
                    {
                        valueObj = "<No Value Property>";
                    }

                }
                catch (Exception e)
                {
                    valueObj = e.GetType().Name + "-" + e.Message;
                }
                if (valueObj is DoubleArray)
                {
                    DoubleArray da = valueObj as DoubleArray;
                    // A DoubleArray becomes a comma-joined list rounded to 5 places, with a
                    // trailing comma; for example {0.5, 0.25} gives "0.5,0.25,".
                    valueObj = da.Cast<double>().Aggregate("", (s, d) => s + Math.Round(d, 5) + ",");
                }
            }
        }

        /// <summary>
        /// Returns true only when a connected asset whose name equals GetTrueTextureName() is
        /// found. It returns at the first such asset, so later properties are never examined.
        /// bIsTexture is reset to false, but strName, the scales and textureColor keep the caller's
        /// values unless a matching property sets them. curAsset must be non-null because its Size
        /// is read directly.
        /// </summary>
        public static bool ReadAsset(Asset curAsset, ref bool bIsTexture, ref string strName, ref double dTextureScaleU, ref double dTextureScaleV, ref Color textureColor)
        {
            bool bReVal = false;
            bIsTexture = false;
            Util.TestAssetInfo(curAsset);
            for (int i = 0; i < curAsset.Size; i++)
            {

                AssetProperty assetProperty = curAsset[i];
                // The colour comes from masonrycmu_color on a MasonryCMUSchema asset or from
                // generic_diffuse on a GenericSchema asset. Channels in 0..1 are scaled and
                // truncated to bytes, so 0.5 gives 127 and 1.0 gives 255.
                if (assetProperty.Type == AssetPropertyType.APT_DoubleArray4d && curAsset.Name == "MasonryCMUSchema")
                {
                    AssetPropertyDoubleArray4d doubleArray4 = assetProperty as AssetPropertyDoubleArray4d;
                    if (doubleArray4.Name == "masonrycmu_color")
                    {
                        DoubleArray cellValues = doubleArray4.Value;
                        textureColor = new Color((byte)(cellValues[0] * 255), (byte)(cellValues[1] * 255), (byte)(cellValues[2] * 255));
                    }
                }
                else if (assetProperty.Type == AssetPropertyType.APT_DoubleArray4d && curAsset.Name == "GenericSchema")
                {
                    AssetPropertyDoubleArray4d doubleArray4 = assetProperty as AssetPropertyDoubleArray4d;
                    if (doubleArray4.Name == "generic_diffuse")
                    {
                        DoubleArray cellValues = doubleArray4.Value;
                        textureColor = new Color((byte)(cellValues[0] * 255), (byte)(cellValues[1] * 255), (byte)(cellValues[2] * 255));
                    }
                }

                // Properties with no connections cannot lead to a texture sub-asset, so only the
                // colour checks above apply to them.
                if (assetProperty.NumberOfConnectedProperties == 0)
                {
                    continue;
                }

                IList<AssetProperty> connectedProperties = assetProperty.GetAllConnectedProperties();
                foreach (AssetProperty connectedAssetProperty in connectedProperties)
                {
                    // Connected properties that are not Assets are skipped. Assets of any other
                    // schema are skipped by the name comparison that follows.
                    Asset connectedAsset = connectedAssetProperty as Asset;
                    if (null == connectedAsset)
                    {
                        continue;
                    }
                    TestAssetInfo(connectedAsset);
                    if (Util.GetTrueTextureName() != connectedAsset.Name)
                    {
                        continue;
                    }
                    for (int j = 0; j < connectedAsset.Size; j++)
                    {
                        AssetProperty connectedAssetProperty2 = connectedAsset[j];
                        // Inside this switch, continue moves on to the next property of the
                        // connected asset and break leaves only the switch. Both end up at the
                        // next j.
                        switch (connectedAssetProperty2.Type)
                        {
                            case AssetPropertyType.APT_String:
                                AssetPropertyString stringType = connectedAssetProperty2 as AssetPropertyString;
                                if (stringType.Name != "unifiedbitmap_Bitmap")
                                {
                                    continue;
                                }
                                strName = stringType.Value;
                                // An empty bitmap string still overwrites strName but does not
                                // mark a texture.
                                if (string.Empty == strName)
                                {
                                    continue;
                                }
                                bIsTexture = true;
                                break;
                            case AssetPropertyType.APT_Distance:
                                AssetPropertyDistance distance = connectedAssetProperty2 as AssetPropertyDistance;
                                if (distance.Name == "texture_RealWorldScaleX")
                                {
                                    // Scales are stored in the asset's raw units, without the foot
                                    // conversion that ReadTexture applies.
                                    dTextureScaleU = distance.Value;
                                    continue;
                                }
                                if (distance.Name != "texture_RealWorldScaleY")
                                {
                                    continue;
                                }
                                dTextureScaleV = distance.Value;
                                break;
                            case AssetPropertyType.APT_Integer:
                                AssetPropertyInteger integerType = connectedAssetProperty2 as AssetPropertyInteger;
                                // A version property decides bIsTexture outright: 4 sets true and
                                // anything else sets false. It can therefore override an earlier
                                // bitmap match, or be overridden by a later one, depending on
                                // property order.
                                if (integerType.Name == "version")
                                {
                                    if (4 != integerType.Value)
                                    {
                                        bIsTexture = false;
                                    }
                                    else
                                    {
                                        bIsTexture = true;
                                    }
                                }
                                break;
                        }
                    }
                    bReVal = true;
                    return bReVal;
                }
            }

            return bReVal;
        }

        /// <summary>
        /// Builds a Map from a bitmap sub-asset by reading its properties by name. It returns null
        /// when the bitmap name is missing or empty, or when GetFullPath finds no existing file.
        /// Scales not present stay 0.
        /// </summary>
        private static Map ReadTexture(Asset connectedAsset)
        {
            string textureName = "";

            double textureScaleU = 0;
            double textureScaleV = 0;
            double textureRGB = 0;
            AssetPropertyString mapAsset = connectedAsset["unifiedbitmap_Bitmap"] as AssetPropertyString;
            if (mapAsset != null)
            {
                if (!string.IsNullOrEmpty(mapAsset.Value))
                {
                    textureName = mapAsset.Value;
                }
            }



            AssetPropertyDistance textureRealWorldScaleX = connectedAsset["texture_RealWorldScaleX"] as AssetPropertyDistance;
            if (textureRealWorldScaleX != null)
            {
                // texture_RealWorldScaleX is preferred, with unifiedbitmap_RealWorldScaleX as the
                // fallback. The value is converted to feet: 2 in DUT_METERS gives 2 × (1 / 0.3048)
                // ≈ 6.562.
                var footconfer = Util.converfoot(textureRealWorldScaleX.DisplayUnitType);
                textureScaleU = textureRealWorldScaleX.Value * footconfer;
            }
            else if ((textureRealWorldScaleX = connectedAsset["unifiedbitmap_RealWorldScaleX"] as AssetPropertyDistance) != null)
            {
                var footconfer = Util.converfoot(textureRealWorldScaleX.DisplayUnitType);
                textureScaleU = textureRealWorldScaleX.Value * footconfer;
            }

            // The V scale follows the same two-name fallback and foot conversion as the U scale.
            AssetPropertyDistance textureRealWorldScaleY = connectedAsset["texture_RealWorldScaleY"] as AssetPropertyDistance;
            if (textureRealWorldScaleY != null)
            {
                var footconfer = Util.converfoot(textureRealWorldScaleY.DisplayUnitType);
                textureScaleV = textureRealWorldScaleY.Value * footconfer;
            }
            else if ((textureRealWorldScaleY = connectedAsset["unifiedbitmap_RealWorldScaleY"] as AssetPropertyDistance) != null)
            {
                var footconfer = Util.converfoot(textureRealWorldScaleY.DisplayUnitType);
                textureScaleV = textureRealWorldScaleY.Value * footconfer;
            }

            AssetPropertyDouble unifiedbitmap_RGBAmount = connectedAsset["unifiedbitmap_RGBAmount"] as AssetPropertyDouble;
            if (unifiedbitmap_RGBAmount != null)
            {
                textureRGB = unifiedbitmap_RGBAmount.Value;
            }

            if (textureName != "")
            {
                // The stored bitmap string may not be a path that exists, so it is resolved
                // against the disk before a Map is built.
                var fp = Util.GetFullPath(textureName);
                if (!string.IsNullOrEmpty(fp))
                {
                    // The arguments go in the order path, RGB amount, U scale, V scale.
                    return new Map(fp, textureRGB, textureScaleU, textureScaleV);
                }
            }
            return null;
        }
        /// <summary>
        /// Only the text before the first '|' is tried. The candidates, in order, are: the text as
        /// given; the text under the fixed shared texture directory; and under that directory's
        /// \1\Mats, \2\Mats and \3\Mats folders. The first file that exists wins. If none exists,
        /// the result is empty, which ReadTexture treats as no texture.
        /// </summary>
        private static string GetFullPath(string strPath)
        {
            if (string.IsNullOrEmpty(strPath))
            {
                return string.Empty;
            }
            var strs = strPath.Split('|');
            var p = strs[0];
            // A relative name is resolved against the process's current directory by File.Exists.
            if (System.IO.File.Exists(p))
            {
                return p;
            }

            string mainDir = @"C:\Program Files (x86)\Common Files\Autodesk Shared\Materials\Textures";

            // If strs[0] is rooted, Path.Combine returns it unchanged, so an absolute path that
            // failed the first check fails these again.
            p = System.IO.Path.Combine(mainDir, strs[0]);
            if (System.IO.File.Exists(p))
            {
                return p;
            }

            {
                p = System.IO.Path.Combine(mainDir + @"\1\Mats", strs[0]);
                if (System.IO.File.Exists(p))
                {
                    return p;
                }
            }

            {
                p = System.IO.Path.Combine(mainDir + @"\2\Mats", strs[0]);
                if (System.IO.File.Exists(p))
                {
                    return p;
                }
            }

            {
                p = System.IO.Path.Combine(mainDir + @"\3\Mats", strs[0]);
                if (System.IO.File.Exists(p))
                {
                    return p;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the first property whose name matches exactly and whose type is Double or Float,
        /// with a float widened to double. A name match of another type is passed over and the scan
        /// goes on. On false, value keeps the caller's value, which is why callers start from 0.
        /// </summary>
        private static bool ReadDoubleOrFloat(Asset asset, string name, ref double value)
        {
            int numAssets = asset.Size;
            for (int i = 0; i < numAssets; i++)
            {
                AssetProperty asetpro = null;
                {
                    asetpro = asset[i];
                }

                if (asetpro != null)
                {
                    if (asetpro.Name == name)
                    {
                        if (asetpro.Type == AssetPropertyType.APT_Double)
                        {
                            AssetPropertyDouble asetDouble = asetpro as AssetPropertyDouble;
                            value = asetDouble.Value;
                            return true;
                        }
                        else if (asetpro.Type == AssetPropertyType.APT_Float)
                        {
                            AssetPropertyFloat asetFloat = asetpro as AssetPropertyFloat;
                            value = asetFloat.Value;
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Same as ReadDoubleOrFloat, but it matches any property whose name contains the fragment.
        /// With several matches, the lowest index wins; for example "_bump_amount" also matches
        /// "generic_bump_amount".
        /// </summary>
        private static bool ReadDoubleOrFloatNameWithstr(Asset asset, string nameContainStr, ref double value)
        {
            int numAssets = asset.Size;
            for (int i = 0; i < numAssets; i++)
            {
                AssetProperty asetpro = null;
                {
                    asetpro = asset[i];
                }

                if (asetpro != null)
                {
                    if (asetpro.Name.Contains(nameContainStr))
                    {
                        if (asetpro.Type == AssetPropertyType.APT_Double)
                        {
                            AssetPropertyDouble asetDouble = asetpro as AssetPropertyDouble;
                            value = asetDouble.Value;
                            return true;
                        }
                        else if (asetpro.Type == AssetPropertyType.APT_Float)
                        {
                            AssetPropertyFloat asetFloat = asetpro as AssetPropertyFloat;
                            value = asetFloat.Value;
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Only a Boolean property with the exact name counts. If none is found, istrue stays as
        /// passed in; ReadAsset2 passes false, so an absent flag reads as false.
        /// </summary>
        private static bool ReadBool(Asset asset, string name, ref bool istrue)
        {
            int numAssets = asset.Size;
            for (int i = 0; i < numAssets; i++)
            {
                AssetProperty asetpro = null;
                {
                    asetpro = asset[i];
                }

                if (null != asetpro && asetpro.Name == name && asetpro.Type == AssetPropertyType.APT_Boolean)
                {
                    AssetPropertyBoolean asetBool = asetpro as AssetPropertyBoolean;
                    istrue = asetBool.Value;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Copies the four components of the first exact-named DoubleArray4d property into a new
        /// array. value is assigned only on a match, so a caller passing null can test for null
        /// afterwards.
        /// </summary>
        private static bool ReadDouble4(Asset asset, string name, ref double[] value)
        {
            int numAssets = asset.Size;
            for (int i = 0; i < numAssets; i++)
            {
                AssetProperty asetpro = null;
                {
                    asetpro = asset[i];
                }

                if (null != asetpro && asetpro.Name == name && asetpro.Type == AssetPropertyType.APT_DoubleArray4d)
                {
                    AssetPropertyDoubleArray4d connectedAssetString = asetpro as AssetPropertyDoubleArray4d;
                    double r = connectedAssetString.Value[0];
                    double g = connectedAssetString.Value[1];
                    double b = connectedAssetString.Value[2];
                    double lowSpotColorValue = connectedAssetString.Value[3];
                    value = new double[] { r, g, b, lowSpotColorValue };
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Takes the first exact-named property that has at least one connection and returns its
        /// first connected property as an Asset. The result is null if there is no such property or
        /// if that connection is not an Asset.
        /// </summary>
        private static Asset ReadSubWithConnectedAsset(Asset asset, string name)
        {
            int numAssets = asset.Size;
            for (int i = 0; i < numAssets; i++)
            {
                AssetProperty asetpro = null;
                {
                    asetpro = asset[i];
                }
                if (null != asetpro && asetpro.Name == name && asetpro.NumberOfConnectedProperties >= 1)
                {
                    return asetpro.GetConnectedProperty(0) as Asset;
                }
            }
            return null;
        }
        /// <summary>
        /// Matches by name fragment. It stops at the first property with connections whose name
        /// contains the fragment, so if that property's first connection is not an Asset it returns
        /// null without trying later matches.
        /// </summary>
        private static Asset ReadSubAssetWithConnectedAssetByContainName(Asset asset, string name)
        {
            int numAssets = asset.Size;
            for (int i = 0; i < numAssets; i++)
            {
                AssetProperty asetpro = null;
                {
                    asetpro = asset[i];
                }
                if (null != asetpro && asetpro.Name.Contains(name) && asetpro.NumberOfConnectedProperties >= 1)
                {
                    return asetpro.GetConnectedProperty(0) as Asset;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null when the material has no appearance asset element, when no usable rendering
        /// asset is found, or when ReadAsset2 throws for any reason.
        /// </summary>
        public static PMMatrial DumpMaterialAsset(Document doc, Material material, IList<Asset> assets)
        {
            ElementId id = material.AppearanceAssetId;
            AppearanceAssetElement elemAsset = doc.GetElement(id) as AppearanceAssetElement;
            if (null != elemAsset)
            {
                int sizeAsset;
                {
                    Asset asset = elemAsset.GetRenderingAsset();
                    sizeAsset = asset.Size;
                    // An empty rendering asset (Size 0) is replaced by the first list entry with
                    // the same Name whose LibraryName contains the empty asset's LibraryName. With
                    // no match, asset becomes null and the method returns null.
                    if (sizeAsset <= 0 && assets.Count > 0)
                    {
                        asset = (from a in assets where a.Name == asset.Name && a.LibraryName.Contains(asset.LibraryName) select a).FirstOrDefault();
                        if (null != asset)
                        {
                            sizeAsset = asset.Size;
                        }
                    }

                    if (null == asset)
                    {
                        return null;
                    }
                    try
                    {
                        return ReadAsset2(asset);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                    
                }
            }
            return null;
        }
        /// <summary>
        /// Builds a PMMatrial in which each part is set only when its texture resolves to an
        /// existing file; otherwise that part stays null. Common comes from generic_diffuse.
        /// Texture is a fallback used only when common is absent. Normal tries bump, then pattern
        /// map, then pattern shader. Reflectivity needs both angles, and tint needs its toggle.
        /// Name is always set to empty.
        /// </summary>
        public static PMMatrial ReadAsset2(Asset asset)
        {
            CommonMatrial cm = null;
            TextureMatrial tm = null;
            NormalMatrial nm = null;
            TransparencyMatrial rm = null;
            //read common
            var diffuseAsset = ReadSubWithConnectedAsset(asset, "generic_diffuse");
            if (null != diffuseAsset)
            {
                Map diffuseTexture = ReadTexture(diffuseAsset);
                if (null != diffuseTexture)
                {
                    cm = new CommonMatrial();
                    cm.Texture = diffuseTexture;
                    //common diffuse color
                    double[] valuecolor = null;
                    // generic_diffuse is read twice: once for its connected bitmap above and here
                    // for its own 4-component colour. Channels are scaled to 0..255 and truncated,
                    // so 0.2 gives 51.
                    ReadDouble4(asset, "generic_diffuse", ref valuecolor);
                    if (null != valuecolor)
                    {
                        cm.Color = new RGB((int)(valuecolor[0] * 255), (int)(valuecolor[1] * 255), (int)(valuecolor[2] * 255));
                    }
                    //common gloss
                    double valuegloss = 0;
                    // Missing gloss or fade values fall back to the 0 the variables start with.
                    ReadDoubleOrFloat(asset, "generic_glossiness", ref valuegloss);
                    cm.GlossPercent = valuegloss;

                    //common yisetou
                    double imageFade = 0;
                    ReadDoubleOrFloat(asset, "generic_diffuse_image_fade", ref imageFade);
                    cm.TxtureFadePercent = imageFade;


                    bool ismetal = false;
                    ReadBool(asset, "generic_is_metal", ref ismetal);
                    // A missing generic_is_metal reads as false, so such materials become Nometal.
                    cm.HightlightType = ismetal ? HightLightType.Metal : HightLightType.Nometal;


                }
            }
            // The "_color" fragment lookup runs only when no common part was built, so a material
            // never gets both a common part and a texture part.
            if (null == cm)
            {
                var colorAsset = ReadSubAssetWithConnectedAssetByContainName(asset, "_color");
                if (null != colorAsset)
                {
                    Map colorTexture = ReadTexture(colorAsset);
                    if (null != colorTexture)
                    {
                        tm = new TextureMatrial();
                        tm.Texture = colorTexture;
                    }
                }
            }

            //read normal
            var bumpAsset = ReadSubAssetWithConnectedAssetByContainName(asset, "_bump_map");
            if (null != bumpAsset)
            {
                Map texture = ReadTexture(bumpAsset);
                if (null != texture)
                {
                    nm = new NormalMatrial();
                    nm.Texture = texture;

                    //normal textureheigh
                    double textureHeight = 0;
                    // The exact generic_bump_amount is preferred. Only if it is absent is any
                    // "_bump_amount" property used, and if neither exists the height stays 0.
                    var foundBumpAmount = ReadDoubleOrFloat(asset, "generic_bump_amount", ref textureHeight);
                    if (!foundBumpAmount)
                    {
                        ReadDoubleOrFloatNameWithstr(asset, "_bump_amount", ref textureHeight);
                    }
                    nm.NormalTextureHight = textureHeight;
                }
            }
            // Pattern sources are tried only when no bump texture resolved. Both pattern variants
            // take their height from any "_pattern_height" property.
            if (null == nm)
            {
                var patternMapAsset = ReadSubAssetWithConnectedAssetByContainName(asset, "_pattern_map");
                if (null != patternMapAsset)
                {
                    Map texture = ReadTexture(patternMapAsset);
                    if (null != texture)
                    {
                        nm = new NormalMatrial();
                        nm.Texture = texture;

                        //normal textureheigh
                        double textureHeight = 0;
                        ReadDoubleOrFloatNameWithstr(asset, "_pattern_height", ref textureHeight);
                        nm.NormalTextureHight = textureHeight;
                    }
                }
                if (null == nm)
                {
                    var patternShaderAsset = ReadSubAssetWithConnectedAssetByContainName(asset, "_pattern_shader");
                    if (null != patternShaderAsset)
                    {
                        Map texture = ReadTexture(patternShaderAsset);
                        if (null != texture)
                        {
                            nm = new NormalMatrial();
                            nm.Texture = texture;

                            //normal textureheigh
                            double textureHeight = 0;
                            ReadDoubleOrFloatNameWithstr(asset, "_pattern_height", ref textureHeight);
                            nm.NormalTextureHight = textureHeight;
                        }
                    }
                }
            }

            //read transpatency
            var transparencyAsset = ReadSubWithConnectedAsset(asset, "generic_transparency");
            // The transparency part needs a resolvable bitmap connected to generic_transparency.
            // Its scalar values are then read from the parent asset's properties of the same
            // names, and any that are missing stay 0.
            if (null != transparencyAsset)
            {
                Map textureReal = ReadTexture(transparencyAsset);
                if (null != textureReal)
                {
                    rm = new TransparencyMatrial();
                    rm.Texture = textureReal;

                    //transparency
                    double transparency = 0;
                    ReadDoubleOrFloat(asset, "generic_transparency", ref transparency);

                    //textyistou
                    double imageFade = 0;
                    ReadDoubleOrFloat(asset, "generic_transparency_image_fade", ref imageFade);


                    //roushe
                    double translucencyWeight = 0;
                    ReadDoubleOrFloat(asset, "generic_refraction_translucency_weight", ref translucencyWeight);

                    //refrac
                    double refractionIndex = 0;
                    ReadDoubleOrFloat(asset, "generic_refraction_index", ref refractionIndex);
                    rm.Transparency = transparency;
                    rm.Generic_transparency_image_fade = imageFade;
                    rm.Generic_refraction_translucency_weight = translucencyWeight;
                    rm.Generic_refraction_index = refractionIndex;
                }
            }

            //read reflcivity
            Reflectivity reflectivity = null;
            double valref0 = 0;
            double valref90 = 0;
            var b0 = ReadDoubleOrFloat(asset, "generic_reflectivity_at_0deg", ref valref0);
            var b90 = ReadDoubleOrFloat(asset, "generic_reflectivity_at_90deg", ref valref90);
            // Reflectivity is created only when both the 0° and the 90° values exist; one alone
            // gives null.
            if (b0)
            {
                if (b90)
                {
                    reflectivity = new Reflectivity(valref0, valref90);
                }
            }

            //read dyeing
            RGB dyeing = null;
            bool tintToggle = false;
            ReadBool(asset, "common_Tint_toggle", ref tintToggle);
            // The tint colour is read only while common_Tint_toggle is true. A true toggle with no
            // colour property still leaves dyeing null.
            if (tintToggle)
            {
                double[] valuered = null;
                ReadDouble4(asset, "common_Tint_color", ref valuered);
                if (null != valuered)
                {
                    dyeing = new RGB((int)(valuered[0] * 255), (int)(valuered[1] * 255), (int)(valuered[2] * 255));
                }
            }


            return new PMMatrial()
            {
                Name = "", Commonmatrial = cm,
                Texturematrial = tm, Normalmatrial = nm,
                TransparencyMatrial = rm,
                Reflectivity = reflectivity,
                Dyeing = dyeing,
            };
        }
        /// <summary>
        /// Returns feet per one display unit, which callers multiply by: meters give 1 / 0.3048 ≈
        /// 3.2808, millimeters give 1 / 304.8 and inches give 1 / 12. Any unit not listed returns
        /// 1, so its value is taken as feet.
        /// </summary>
        private static double converfoot(DisplayUnitType displayUnitType)
        {
            double rv = 1;
            switch (displayUnitType)
            {
                case DisplayUnitType.DUT_METERS:
                    rv = 1 / Util.meterPerFoot;
                    break;
                case DisplayUnitType.DUT_CENTIMETERS:
                    rv = 1 / Util.centimeterPerFoot;
                    break;
                case DisplayUnitType.DUT_MILLIMETERS:
                    rv = 1 / Util.millimeterPerFoot;
                    break;
                case DisplayUnitType.DUT_DECIMAL_FEET:
                    rv = 1;
                    break;
                case DisplayUnitType.DUT_DECIMAL_INCHES:
                    rv = 1 / Util.inchPerFoot;
                    break;
                default:
                    break;
            }
            return rv;
        }

        /// <summary>
        /// Returns true when the element should be exported and also reports its category name
        /// through sCategoryName. The name starts as a literal default and is replaced when the
        /// element has a category. Link instances and an element whose Name equals the literal
        /// compared here are rejected. An id that resolves to no element returns true with the
        /// default name.
        /// </summary>
        public static bool CheckElementIsOutPut(Document doc, ElementId elementId, ref string sCategoryName)
        {
            sCategoryName = "其他";
            Element elm = doc.GetElement(elementId);
            if (elm != null)
            {
                if (elm.Category != null)
                {
                    sCategoryName = elm.Category.Name;
                }
                if (elm is RevitLinkInstance)
                {
                    return false;
                }
                if ("{三维}" == elm.Name)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 1 foot is 304.8 mm, so 2 feet give 609.6; mmToFeet is the inverse.
        /// </summary>
        public static double FeetTomm(double feetVal)
        {
            return feetVal * 304.8;
        }
        /// <summary>
        /// The schema name ReadAsset compares connected assets against to find a unified bitmap.
        /// </summary>
        public static string GetTrueTextureName()
        {
            return "UnifiedBitmapSchema";
        }

        public static XYZ Pt_FeetTomm(XYZ temPt)
        {
            return new XYZ(FeetTomm(temPt.X), FeetTomm(temPt.Y), FeetTomm(temPt.Z));
        }
        public static double mmToFeet(double mmVal)
        {
            return mmVal / 304.8;
        }
        public static XYZ Pt_mmToFeet(XYZ temPt)
        {
            return new XYZ(mmToFeet(temPt.X), mmToFeet(temPt.Y), mmToFeet(temPt.Z));
        }

        /// <summary>
        /// Only exactly 1 takes no suffix, so 0 and 2 both give "s".
        /// </summary>
        public static string PluralSuffix(int n)
        {
            return 1 == n ? "" : "s";
        }
        /// <summary>
        /// Keeps at most two decimals and drops trailing zeros: 3.14159 gives "3.14" and 2.0 gives
        /// "2". The current culture sets the decimal mark.
        /// </summary>
        public static string RealString(double a)
        {
            return a.ToString("0.##");
        }
        public static string PointString(XYZ p)
        {
            return string.Format("({0},{1},{2})", RealString(p.X), RealString(p.Y), RealString(p.Z));
        }
        /// <summary>
        /// Gives the type name, then the category, family and symbol names, each followed by a
        /// space when present, then "&lt;id name&gt;". The symbol name is left out when the
        /// element's own name already equals it, so it is not printed twice.
        /// </summary>
        public static string ElementDescription(Element e)
        {
            if (e == null)
            {
                return "<null>";
            }
            FamilyInstance fi = e as FamilyInstance;
            string typeName = e.GetType().Name;
            string category = (e.Category == null) ? string.Empty : e.Category.Name + " ";
            string familyName = (fi == null) ? string.Empty : fi.Symbol.Family.Name + " ";
            string symbolName = (fi == null || e.Name.Equals(fi.Symbol.Name)) ? string.Empty : fi.Symbol.Name + " ";
            return string.Format("{0} {1}{2}{3}<{4} {5}>", typeName, category, familyName, symbolName, e.Id.IntegerValue, e.Name);
        }

        /// <summary>
        /// Packs red into bits 16–23, green into 8–15 and blue into 0–7, so (255,128,0) gives
        /// 0xFF8000 = 16744448.
        /// </summary>
        private static int ColorToInt(Color color)
        {
            uint rgb = (uint)((color.Red << 16) | (color.Green << 8) | (color.Blue));
            return (int)rgb;
        }
        /// <summary>
        /// transparency goes into the top byte. Values of 128 or more set the sign bit, so the
        /// returned int is negative; for example 128 with (255,128,0) gives 0x80FF8000.
        /// </summary>
        public static int ColorTransparencyToInt(Color color, int transparency)
        {
            uint trgb = (uint)((transparency << 24) | ColorToInt(color));
            return (int)trgb;
        }

        private static Color IntToColor(int rgb)
        {
            return new Color((byte)((rgb & 0x00ff0000) >> 16), (byte)((rgb & 0x0000ff00) >> 8), (byte)(rgb & 0x000000ff));
        }
        public static Color IntToColorTransparency(int trgb, out int transparency)
        {
            // The top byte is masked and then shifted as an unsigned value, so a negative input
            // does not carry its sign bit down. 0x80FF8000 gives transparency 128 and colour
            // (255,128,0), reversing ColorTransparencyToInt.
            transparency = (int)((uint)(trgb & unchecked((int)0xff000000)) >> 24);
            return IntToColor(trgb);
        }

        /// <summary>
        /// Two uppercase hex digits per channel, red first: (255,128,0) gives "FF8000".
        /// </summary>
        private static string ColorString(Color color)
        {
            return color.Red.ToString("X2") + color.Green.ToString("X2") + color.Blue.ToString("X2");
        }
        /// <summary>
        /// The transparency is placed before the colour, matching the byte order of
        /// ColorTransparencyToInt: 128 with (255,128,0) gives "80FF8000". X2 sets a minimum width,
        /// so values above 255 give more than two digits.
        /// </summary>
        public static string ColorTransparencyString(Color color, int transparency)
        {
            return transparency.ToString("X2") + ColorString(color);
        }

        /// <summary>
        /// The byte order is the reverse of ColorToInt: red is in the lowest byte and blue in the
        /// highest. R=255, G=128, B=0 gives 255 + 128·256 = 33023.
        /// </summary>
        private int GetRevitTextColorFromSystemColor(System.Drawing.Color color)
        {
            return (color.R * (int)Math.Pow(2, 0) + color.G * (int)Math.Pow(2, 8) + color.B * (int)Math.Pow(2, 16));
        }
        
        /// <summary>
        /// Shows the order of use: convert the System.Drawing colour first, then write the integer
        /// into the text type's LINE_COLOR parameter.
        /// </summary>
        private void RevitTextColorFromSystemColorUsageExample()
        {
            TextNoteType note = null;
            int color = this.GetRevitTextColorFromSystemColor(System.Drawing.Color.Wheat);
            note.get_Parameter(BuiltInParameter.LINE_COLOR).Set(color);
        }
    }
    enum EXPORTDATAENUM
    {
        MESHTYPE = 0,
        TOPOLOGYTYPE = 1
    }
    /// <summary>
    /// ReadAsset2 sets only Metal or Nometal, chosen from generic_is_metal.
    /// </summary>
    public enum HightLightType
    {
        Metal = 0,
        Nometal = 1,
        Othtr = 2
    }
    public interface RevitFloorId
    {
        int ReturnFloorId(ElementId eleid, ElementId levelId);
    }
}
