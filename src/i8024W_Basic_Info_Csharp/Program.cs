/*
 * Entry point that runs Form1 as the main window, on an MTA thread, until it closes.
 */
using System;
using System.Windows.Forms;

namespace i8024W_Basic_Info_Csharp
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [MTAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
