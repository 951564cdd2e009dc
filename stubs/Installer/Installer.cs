// Stand-in for the fax client's installer (not part of the sources): writes the machine defaults under
// HKU\.DEFAULT\Software\NORNEFEN\ZallaZa, without which ZallaZa refuses to start.
//   ZallaZaSetup [--port N] [--datev] [--datev-mode]
//   --port N      HTTPServer = http://127.0.0.1:N/fax (the fax-server stand-in), default 8089
//   --datev       marks DATEV as installed (the HKLM keys that FormMain.CheckDatevSDDRegistry reads)
//   --datev-mode  datev = 1: ZallaZa runs in DATEV mode
using System;
using Microsoft.Win32;

namespace ZallaZa.Setup
{
    static class Installer
    {
        static void Main(string[] args)
        {
            string port = "8089";
            int i = Array.IndexOf(args, "--port");
            if (i >= 0 && i + 1 < args.Length)
                port = args[i + 1];

            RegistryKey key = Registry.Users.CreateSubKey(@".DEFAULT\Software\NORNEFEN\ZallaZa");
            key.SetValue("HTTPServer", "http://127.0.0.1:" + port + "/fax");
            key.SetValue("datev", Array.IndexOf(args, "--datev-mode") >= 0 ? 1 : 0, RegistryValueKind.DWord);
            key.Close();

            if (Array.IndexOf(args, "--datev") >= 0)
                Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DATEVeG\Components\K0005003\Versions\1.0\AdditionalInfos\ConfigDB\PlugIns\Datev.Sdd.Data.ClientPlugIn").Close();
            Console.WriteLine("ZallaZa machine defaults written: " + key.Name);
        }
    }
}
