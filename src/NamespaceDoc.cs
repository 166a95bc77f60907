namespace Shell.NET.Uniq {
/// <summary>
/// An empty class whose only role is to carry documentation for the namespace.
/// </summary>
internal class NamespaceDoc
   {
   }/*end of class NamespaceDoc*/
/*------------------------------------------------------------------------*/
} // Shell.NET.Uniq
