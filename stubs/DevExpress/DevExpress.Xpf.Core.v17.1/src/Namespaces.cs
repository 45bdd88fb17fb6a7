// Stand-in for DevExpress: namespaces the project's files import without using a type from them; each needs one type to exist.
namespace DevExpress.Data.Extensions { public static class ImportedNamespace { } }
namespace DevExpress.LookAndFeel { public static class ImportedNamespace { } }
namespace DevExpress.Xpf.Core.DataSources { public static class ImportedNamespace { } }
namespace DevExpress.Xpf.Grid.Printing { public static class ImportedNamespace { } }
namespace DevExpress.Xpf.Grid.TreeList.Native { public static class ImportedNamespace { } }
namespace DevExpress.Xpf.Layout { public static class ImportedNamespace { } }
namespace DevExpress.Xpf.Printing.MvvmHelpers { public static class ImportedNamespace { } }
namespace DevExpress.Xpf.Printing.Native { public static class ImportedNamespace { } }
namespace DevExpress.Xpf.Ribbon.Customization { public static class ImportedNamespace { } }
