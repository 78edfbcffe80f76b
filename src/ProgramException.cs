/*
 * Base exception for the application; Report shows its message in a message box titled with the
 * product name, adding the innermost exception's message on a second line when there is one.
 */
using System;
using System.Windows.Forms;

namespace Oratorio
{
  public class ProgramException : Exception
  {
    public ProgramException(string message)
      : base(message)
    {
    }
    public ProgramException(string message, Exception innerException)
      : base(message, innerException)
    {
    }

    public void Report(Form form)
    {
      string message = Message;
      // Without an inner exception the base exception is this one, whose message is shown already.
      if(this.GetBaseException() != this)
      {
        message += "\r\n";
        message += this.GetBaseException().Message;
      }
      MessageBox.Show(message, Application.ProductName);
    }

  }
}
