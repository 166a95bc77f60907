namespace LR
{
public static class StdLib
   {
   //------------------------
   // Name: StdLib::Padded (static)
   // Desc: Returns s followed by spaces up to width characters.
   //------------------------
   public static string Padded(string s, int width)
      {
      return s.PadRight(width);
      }
   }/*end of class StdLib*/
/*------------------------------------------------------------------------*/
} // LR
