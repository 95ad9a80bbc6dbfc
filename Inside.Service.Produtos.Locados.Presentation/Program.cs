using Inside.Service.Produtos.Locados.Presentation.Views;
using System;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;

namespace Inside.Service.Produtos.Locados.Presentation
{
    static class Program
    {
       
        /// <summary>
        /// Must run before any window is created, so it precedes constructing App.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            
            Application.Run(new App());
        }
    }
}
