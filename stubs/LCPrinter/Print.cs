// Stand-in for the LCPrinter plug-in's Print: each copy is written as a numbered PNG file into the spool
// folder printer/ under the persistent data path instead of going to a printer.
using System.IO;
using UnityEngine;

namespace LCPrinter
{
    public static class Print
    {
        public static void PrintTexture(byte[] texture2DBytes, int copies, string printerName)
        {
            string folder = Path.Combine(Application.persistentDataPath, "printer");
            Directory.CreateDirectory(folder);
            for (int i = 0; i < copies; i++)
            {
                string path;
                for (int n = 1; File.Exists(path = Path.Combine(folder, "print-" + n.ToString("D4") + ".png")); n++) { }
                File.WriteAllBytes(path, texture2DBytes);
                Debug.Log("printer: wrote " + path + (string.IsNullOrEmpty(printerName) ? "" : " for " + printerName));
            }
        }
    }
}
