// Stand-in for Autodesk Revit API (RevitAPI): the exceptions this host throws when an add-in breaks its rules.
namespace Autodesk.Revit.Exceptions
{
    public class ApplicationException : System.ApplicationException
    {
        public ApplicationException(string message) : base(message) { }
    }

    public class InvalidOperationException : ApplicationException
    {
        public InvalidOperationException(string message) : base(message) { }
    }

    /// <summary>Thrown when the document is changed while no transaction is open.</summary>
    public class ModificationOutsideTransactionException : InvalidOperationException
    {
        public ModificationOutsideTransactionException() : base("Modifying the document is forbidden outside of an open transaction.") { }
    }

    /// <summary>Thrown when an object is used after it was deleted, closed or disposed.</summary>
    public class InvalidObjectException : InvalidOperationException
    {
        public InvalidObjectException(string message) : base(message) { }
    }

    public class ArgumentException : ApplicationException
    {
        public ArgumentException(string message) : base(message) { }
    }

    public class ArgumentsInconsistentException : ArgumentException
    {
        public ArgumentsInconsistentException(string message) : base(message) { }
    }

    public class FileNotFoundException : ApplicationException
    {
        public FileNotFoundException(string message) : base(message) { }
    }

    /// <summary>Thrown when a pick finds nothing to pick (the user would have pressed Esc).</summary>
    public class OperationCanceledException : ApplicationException
    {
        public OperationCanceledException(string message) : base(message) { }
    }
}
