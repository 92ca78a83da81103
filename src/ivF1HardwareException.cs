namespace ivF1
{
  // *****************************************************************************
  // ivF1HardwareException : class
  // *****************************************************************************
  /// <summary>Exception class for the F1 hardware.</summary>
  public class ivF1HardwareException : System.ApplicationException
  {
    // *****************************************************************************
    // ivF1HardwareException : constructor
    // *****************************************************************************
    /// <summary>Constructs an ivF1HardwareException object.</summary>
    public ivF1HardwareException() { }

    // *****************************************************************************
    // ivF1HardwareException : constructor
    // *****************************************************************************
    /// <summary>Constructs an ivF1HardwareException object.</summary>
    /// <param name="message">An explanation about the exception.</param>
    public ivF1HardwareException(string message) : base(message) { }

    // *****************************************************************************
    // ivF1HardwareException : constructor
    // *****************************************************************************
    /// <summary>Constructs an ivF1HardwareException object.</summary>
    /// <param name="message">An explanation about the exception.</param>
    /// <param name="inner">The inner exception.</param>
    public ivF1HardwareException(string message, System.Exception inner) : base(message, inner) { }
  }
}
