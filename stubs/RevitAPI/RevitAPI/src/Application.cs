// Stand-in for Autodesk Revit API (RevitAPI): the host application: version, new documents, material library assets and the failures event.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.Utility;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        private readonly List<Asset> libraryAssets = new List<Asset>();
        internal readonly List<Document> Documents = new List<Document>();

        /// <summary>Host-side: the running host, reporting the given version (e.g. "2018").</summary>
        public Application(string versionNumber = "2018")
        {
            VersionNumber = versionNumber;
            BackgroundColor = new Color(255, 255, 255);
            Create = new Autodesk.Revit.Creation.Application();
        }

        public string VersionNumber { get; private set; }
        public string VersionName { get { return "Autodesk Revit " + VersionNumber; } }
        public string VersionBuild { get { return VersionNumber + "0000_0000(x64)"; } }
        public Color BackgroundColor { get; set; }
        public Autodesk.Revit.Creation.Application Create { get; private set; }

        public event EventHandler<FailuresProcessingEventArgs> FailuresProcessing;

        internal void RaiseFailuresProcessing(Document document, FailuresProcessingEventArgs args)
        {
            var handler = FailuresProcessing;
            if (handler != null) handler(this, args);
        }

        /// <summary>A new empty project (this host has no template format: the template is not read).</summary>
        public Document NewProjectDocument(string templateFileName) { return Register(new Document(this, false)); }

        /// <summary>A new empty family document (the template is not read).</summary>
        public Document NewFamilyDocument(string templateFileName) { return Register(new Document(this, true)); }

        /// <summary>The open document saved at this path; this host cannot read model files, so no other file opens.</summary>
        public Document OpenDocumentFile(string modelPathName)
        {
            string full = Path.GetFullPath(modelPathName);
            Document doc = Documents.FirstOrDefault(d => string.Equals(d.PathName, full, StringComparison.OrdinalIgnoreCase));
            if (doc == null) throw new Autodesk.Revit.Exceptions.FileNotFoundException("No open model at " + modelPathName);
            return doc;
        }

        public IList<Asset> get_Assets(AssetType assetType) { return libraryAssets.Where(a => a.AssetType == assetType).ToList(); }

        /// <summary>Host-side: adds an asset to the material library get_Assets returns.</summary>
        public void AddLibraryAsset(Asset asset) { libraryAssets.Add(asset); }

        private Document Register(Document doc) { Documents.Add(doc); return doc; }
    }
}
