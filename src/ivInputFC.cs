/*
 * Holds a WivF1.WivInputFC wrapper and exposes it through a settable property. The default
 * constructor creates a fresh wrapper.
 */
#region using directives
#endregion

namespace ivF1
{
   public class ivInputFC
   {
      // Wrapper
      #region Wrapper

      protected WivF1.WivInputFC m_wrapper;
      #endregion Wrapper

      public WivF1.WivInputFC Wrapper 
      {
         get{return m_wrapper;}
         set{m_wrapper = value;}
      }


      #region constructors
      // default constructor  
      public ivInputFC()
      {
         m_wrapper = new WivF1.WivInputFC();
      }
      // copy constructor
      public ivInputFC( ivInputFC right )
      {
      }
      #endregion constructors
   }
}
