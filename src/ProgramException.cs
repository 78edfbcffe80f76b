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
      if(this.GetBaseException() != null)
      {
        message += "\r\n";
        message += this.GetBaseException().Message;
      }
      MessageBox.Show(message, Application.ProductName);
    }

  }
}
