/*
 * Starts the Windows Forms program and runs the App form until it closes.
 */
using System;
using System.Windows.Forms;

namespace Inside.Service.Produtos.Locados.Presentation
{
    static class Program
    {
       
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must precede creating any window, or this call throws.
            Application.SetCompatibleTextRenderingDefault(false);
            
            Application.Run(new App());
        }
    }
}
