using System;
using System.IO;
using Microsoft.Win32;

namespace ConsoleApplication1
{
    public class Program
    {
        //Variablen
        private static string ordner;

        private static void Main(string[] args)
        {
            //Befehlszeile auswerten
            if (args.Length > 0)
            {
                //Wenn ein Ordner angegeben wurde
                try
                {
                    //Ordner übergeben
                    ordner = args[0];
                }
                catch (Exception) { }

                if (Directory.Exists(ordner)) //Wenn der Ordner existiert
                    Lesen(); //Wandle die Daten um
            }
            else
            {
                //Wenn kein Ordner angegeben wurde
                ordner = "C:\\Users\\Max.Muster\\Documents\\eGK_KVK_Viewer_Data"; //Übergebe einen bestimmten Ordner

                if (Directory.Exists(ordner)) //Wenn der Ordner existiert
                    Lesen(); //Wandle die Daten um
            }
        }
        private static void Lesen()
        {
            // Matches any three-character extension ending in k, in any order the file system
            // returns.
            string[] dateilist = Directory.GetFiles(ordner, "*.??k"); //Hole alle Dateien

            foreach (string datei in dateilist)
            {
                RegistryKey srk = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\Nls\\CodePage"); //Zugriff auf die Registry
                // The OEM code page is used for both reading and writing, so characters keep the
                // same bytes.
                int OEMCode = int.Parse((string)srk.GetValue("OEMCP")); //Zahlenwert Codepage
                StreamReader reader = new StreamReader(datei, System.Text.Encoding.GetEncoding(OEMCode));
                string line = reader.ReadToEnd(); //Lese Datei
                reader.Close();

                //Teilstrings tauschen
                line = line.Replace("EGK", "[EGK]");
                line = line.Replace("KVK", "[KVK]");
                line = line.Replace("Straße", "Strasse"); //Ersetze ß zur Sicherheit
                
                //Datei in Systemdatenpfad speichern
                string Gespeicherter_Pfad = Path.GetTempPath();
                string Benötigter_Pfad = Gespeicherter_Pfad + "KVK.INI";

                // Only the first file of a run clears the old KVK.INI, so each run starts a fresh
                // file and later files are appended to it.
                if (datei == dateilist[0] && File.Exists(Benötigter_Pfad))
                    File.Delete(Benötigter_Pfad); //Lösche vorhandene Datei

                using (FileStream fs = File.Open(Benötigter_Pfad, FileMode.Append))
                    using (StreamWriter writer = new StreamWriter(fs, System.Text.Encoding.GetEncoding(OEMCode)))
                        writer.WriteLine(line); //Speichere neue Datei

                // The source is deleted only after its text is appended, so a later run does not
                // add it again.
                File.Delete(datei); //Lösche nicht umgewandelte Datei aus der Ordnerlist
            }
        }
    }
}
