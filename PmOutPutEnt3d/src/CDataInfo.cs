/*
 * Holds one piece of mesh geometry as flat lists of floats and ints, plus a material, flags and an
 * id, and reads or writes it through a CPmArchiveBase. Serialize always writes the layout of
 * version 5. UnSerialize reads the version number first and picks a branch for version 1, for
 * version 2, or for 3 and above, where later fields are read only when the number allows. Both
 * methods walk the fields in the same order, so a change to one needs the same change in the
 * other. The properties hand out the live lists, so callers read and can change the stored
 * geometry directly.
 */
using System.Collections.Generic;
using VeldeVo.Common.MFCDll;

namespace PmOutPutEnt3d
{
    public class CDataInfo
    {
        /// <summary>
        /// Version number written at the head of every Serialize call; UnSerialize accepts 1 and
        /// every number from 2 upward, and reads numbers above 6 the same way as 6.
        /// </summary>
        private const int Geomery_DataInfoVer = 5;
        /// <summary>
        /// Id returned by GetTag and written second, right after the version.
        /// </summary>
        protected int iUid;
        protected List<float> verticesArr = new List<float>();//空间坐标
        protected List<float> faceNormals = new List<float>();//法向坐标
        protected List<float> vertexNormals = new List<float>();//点的法向量
        protected List<float> uvsArr = new List<float>();//面的坐标

        protected List<int> faceArr = new List<int>();//面的单元数量数组
        protected List<int> stageArr = new List<int>();//放置放置多个面的数量数组
        protected int iMaterial;//该单元素面的材料

        protected bool bVisible;//该单元素是否是可见的
        protected bool bDoubleSided;
        protected int m_DataType; //-1：参照其他构件，0不做区分，1是doc的元素，2linkdoc的元素
        protected bool canSelect;//是否可以选中，台阶不能选中，由于台阶坡道的台阶在部分版本的revit中，会导致出错

        /// <summary>
        /// Neither m_fileId nor m_fileName is written or read by the archive methods, so their
        /// values are not carried through Serialize and UnSerialize.
        /// </summary>
        protected int m_fileId;

        protected string m_fileName;

        /// <summary>
        /// Only UnSerialize fills this, and only from a stream whose version is 6 or higher;
        /// Serialize does not write it.
        /// </summary>
        protected int m_dataIndex;//几何数据面或体

        /// <summary>
        /// Write order is version, uid, then each list as a count followed by that many
        /// values (vertices, face normals, UVs, face list). After these come material, visibility as 1/0,
        /// double-sided as 2/0, data type and selectable as 1/0, then vertex normals and stage counts.
        /// </summary>
        public bool Serialize(ref CPmArchiveBase archive)
        {
            // The version goes first so the reader can choose its branch before reading anything
            // else.
            int dwVer = Geomery_DataInfoVer;
            archive.AddData(dwVer);
            archive.AddData(this.iUid);
            float fVal = 0.0f;
            // Each list is written as its count followed by its values, so an empty list costs a
            // single 0 and the reader's loop runs zero times; vertices {1,2,3} go out as 3,1,2,3.
            int dataNum = this.verticesArr.Count;
            archive.AddData(dataNum);
            for (int i = 0; i < dataNum; ++i)
            {
                fVal = this.verticesArr[i];
                archive.AddData(fVal);
            }
            dataNum = this.faceNormals.Count;
            archive.AddData(dataNum);
            for (int i = 0; i < dataNum; ++i)
            {
                fVal = this.faceNormals[i];
                archive.AddData(fVal);
            }
            dataNum = this.uvsArr.Count;
            archive.AddData(dataNum);
            for (int i = 0; i < dataNum; ++i)
            {
                fVal = this.uvsArr[i];
                archive.AddData(fVal);
            }
            // Face entries are ints and are written directly, without the float temporary.
            dataNum = this.faceArr.Count;
            archive.AddData(dataNum);
            for (int i = 0; i < dataNum; ++i)
            {
                archive.AddData(this.faceArr[i]);
            }
            // Reads through the IMaterial property, which returns the same iMaterial field.
            archive.AddData(this.IMaterial);

            if (this.bVisible)
                archive.AddData(1);
            else
                archive.AddData(0);
            // Double-sided is coded as 2, not 1, and UnSerialize treats only 2 as true, so the two
            // values must stay in step.
            if (this.bDoubleSided)
                archive.AddData(2);
            else
                archive.AddData(0);
            // Data type and the selectable flag come after every field a version 2 reader knows,
            // so a reader for version 3 or above finds them at this point.
            archive.AddData(this.m_DataType);
            if (this.canSelect)
                archive.AddData(1);
            else
                archive.AddData(0);
            // Vertex normals and then stage counts close the record; the reader picks them up only
            // for versions 4 or higher and 5 or higher respectively.
            dataNum = this.vertexNormals.Count;
            archive.AddData(dataNum);
            for (int i = 0; i < dataNum; ++i)
            {
                fVal = this.vertexNormals[i];
                archive.AddData(fVal);
            }
            dataNum = this.stageArr.Count;
            archive.AddData(dataNum);
            for (int i = 0; i < dataNum; ++i)
            {
                archive.AddData(this.stageArr[i]);
            }

            // Always reports success; nothing here checks what the archive did with the values.
            return true;
        }

        /// <summary>
        /// Reads the fields in the order Serialize writes them and appends to the lists rather than
        /// replacing them, so reading into an object that already holds geometry adds to it.
        /// Returns false only for a version of 0 or below, after that single value has been read.
        /// </summary>
        public bool UnSerialize(CPmArchiveBase archive)
        {
            int dwVer = 0;
            archive.ReadData(ref dwVer);
            // Version 1 has no face list: after the UV list it goes straight to material,
            // visibility and double-sided, and data type and selectable keep their defaults of 0
            // and false.
            if (1 == dwVer)
            {
                archive.ReadData(ref this.iUid);
                // fVal is reused for every float; Add stores the value before the next read
                // overwrites it.
                float fVal = 0.0f;
                int wAryCnt = 0;
                archive.ReadData(ref wAryCnt);
                for (int i = 0; i < wAryCnt; ++i)
                {
                    archive.ReadData(ref fVal);
                    this.verticesArr.Add(fVal);
                }
                // Each count is zeroed before it is read, so a read that sets nothing gives an
                // empty loop rather than the previous list's count.
                wAryCnt = 0;
                archive.ReadData(ref wAryCnt);
                for (int i = 0; i < wAryCnt; ++i)
                {
                    archive.ReadData(ref fVal);
                    this.faceNormals.Add(fVal);
                }
                wAryCnt = 0;
                archive.ReadData(ref wAryCnt);
                for (int i = 0; i < wAryCnt; ++i)
                {
                    archive.ReadData(ref fVal);
                    this.uvsArr.Add(fVal);
                }
                archive.ReadData(ref this.iMaterial);
                int iVal = 0;
                archive.ReadData(ref iVal);
                if (1 == iVal)
                    this.bVisible = true;
                else
                    this.bVisible = false;
                iVal = 0;
                archive.ReadData(ref iVal);
                // Only a stored 2 means double-sided, matching what Serialize writes; a stored 1
                // reads as false.
                if (2 == iVal)
                    this.bDoubleSided = true;
                else
                    this.bDoubleSided = false;
            }
            else if (2 == dwVer)
            {
                // Version 2 adds the int face list after the UVs and still stops at double-sided.
                archive.ReadData(ref this.iUid);
                float fVal = 0.0f;
                int iVal = 0;
                int wAryCnt = 0;
                archive.ReadData(ref wAryCnt);
                for (int i = 0; i < wAryCnt; ++i)
                {
                    archive.ReadData(ref fVal);
                    this.verticesArr.Add(fVal);
                }
                wAryCnt = 0;
                archive.ReadData(ref wAryCnt);
                for (int i = 0; i < wAryCnt; ++i)
                {
                    archive.ReadData(ref fVal);
                    this.faceNormals.Add(fVal);
                }
                wAryCnt = 0;
                archive.ReadData(ref wAryCnt);
                for (int i = 0; i < wAryCnt; ++i)
                {
                    archive.ReadData(ref fVal);
                    this.uvsArr.Add(fVal);
                }
                wAryCnt = 0;
                archive.ReadData(ref wAryCnt);
                for (int i = 0; i < wAryCnt; ++i)
                {
                    archive.ReadData(ref iVal);
                    this.faceArr.Add(iVal);
                }
                archive.ReadData(ref this.iMaterial);
                iVal = 0;
                archive.ReadData(ref iVal);
                if (1 == iVal)
                    this.bVisible = true;
                else
                    this.bVisible = false;
                iVal = 0;
                archive.ReadData(ref iVal);
                if (2 == iVal)
                    this.bDoubleSided = true;
                else
                    this.bDoubleSided = false;
            }
            else if (3 <= dwVer)
            {
                // Versions 3 and above share this branch, with nested checks for the tail fields;
                // a version 5 stream from Serialize reads everything through the stage counts and
                // leaves m_dataIndex unchanged.
                archive.ReadData(ref this.iUid);
                float fVal = 0.0f;
                int iVal = 0;
                int wAryCnt = 0;
                archive.ReadData(ref wAryCnt);
                for (int i = 0; i < wAryCnt; ++i)
                {
                    archive.ReadData(ref fVal);
                    this.verticesArr.Add(fVal);
                }
                wAryCnt = 0;
                archive.ReadData(ref wAryCnt);
                for (int i = 0; i < wAryCnt; ++i)
                {
                    archive.ReadData(ref fVal);
                    this.faceNormals.Add(fVal);
                }
                wAryCnt = 0;
                archive.ReadData(ref wAryCnt);
                for (int i = 0; i < wAryCnt; ++i)
                {
                    archive.ReadData(ref fVal);
                    this.uvsArr.Add(fVal);
                }
                wAryCnt = 0;
                archive.ReadData(ref wAryCnt);
                for (int i = 0; i < wAryCnt; ++i)
                {
                    archive.ReadData(ref iVal);
                    this.faceArr.Add(iVal);
                }
                archive.ReadData(ref this.iMaterial);
                iVal = 0;
                archive.ReadData(ref iVal);
                if (1 == iVal)
                    this.bVisible = true;
                else
                    this.bVisible = false;
                iVal = 0;
                archive.ReadData(ref iVal);
                if (2 == iVal)
                    this.bDoubleSided = true;
                else
                    this.bDoubleSided = false;
                // From version 3 on, data type and the selectable flag follow double-sided;
                // selectable is true only for a stored 1.
                archive.ReadData(ref this.m_DataType);
                iVal = 0;
                archive.ReadData(ref iVal);
                if (1 == iVal)
                    this.canSelect = true;
                else
                    this.canSelect = false;

                // A version 4 stream ends after the vertex normals, so the stage list stays empty.
                if (4 <= dwVer)
                {
                    wAryCnt = 0;
                    archive.ReadData(ref wAryCnt);
                    for (int i = 0; i < wAryCnt; ++i)
                    {
                        archive.ReadData(ref fVal);
                        this.vertexNormals.Add(fVal);
                    }
                }

                if (5 <= dwVer)
                {
                    wAryCnt = 0;
                    archive.ReadData(ref wAryCnt);
                    for (int i = 0; i < wAryCnt; ++i)
                    {
                        archive.ReadData(ref iVal);
                        this.stageArr.Add(iVal);
                    }
                }

                // Only a version 6 or higher stream carries the data index, which is the last
                // value read.
                if (6 <= dwVer)
                {
                    archive.ReadData(ref m_dataIndex);
                }
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Returns the uid set by UnSerialize; nothing else in the class assigns it.
        /// </summary>
        public int GetTag()
        {
            return this.iUid;
        }

        public bool IsVisible
        {
            get
            {
                return this.bVisible;
            }
        }
        /// <summary>
        /// Returns the stored list itself, not a copy, so changes made by the caller are what
        /// Serialize later writes.
        /// </summary>
        public List<float> VerticesArr
        {
            get
            {
                return this.verticesArr;
            }
        }
        public List<float> FaceNormals
        {
            get
            {
                return this.faceNormals;
            }
        }
        public List<int> FaceArr
        {
            get
            {
                return faceArr;
            }
        }

        public int IMaterial
        {
            get
            {
                return this.iMaterial;
            }
        }
    }
}
