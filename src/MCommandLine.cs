using System;
using System.Reflection;
using System.IO;

namespace WCHKSUM
{
    /// <summary>
    /// Console mode: reads /P: and /F:, then prints the file's byte-sum checksum, or the help text
    /// when either switch is missing.
    /// </summary>
    class MCommandLine
    {
        bool bHelp = false;
        int nCheckSum = 0;
        String sWorkPath = "";
        String sWorkFile = "";
        String sFullPath = "";
        public MCommandLine(String[] args)
        {
            PrintCopyRight();
            if (GetParameter(args) == true)
            {
                if (CheckFileExite() == false)
                {
                    System.Console.WriteLine("Con't Find File");
                    return;
                }
                if (FindChechSum() == false)
                {
                    System.Console.WriteLine("Get CheckSum Fail.");
                    return;
                }
                PrintCheckSum();
            }
            else
            {
                PrintHelp();
            }
        }

        private bool FindChechSum()
        {
            bool status = true;
            // This local hides the field; the field is written only once, after masking below.
            int nCheckSum = 0;

            if (File.Exists(sFullPath) == false)
            {
                return false;
            }
            try
            {
                FileInfo fi = new FileInfo(sFullPath);
                byte[] dbBuffer;
                using (BinaryReader br = new BinaryReader(File.Open(sFullPath, FileMode.Open, FileAccess.Read)))
                {
                    dbBuffer = br.ReadBytes((int)fi.Length);
                }
                foreach (byte n in dbBuffer)
                {
                    nCheckSum += n;
                }

            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                status = false;
            }
            // Only the low 16 bits are kept, so a sum of 0x12345 reports 0x2345. This also runs
            // after a failed read, which leaves the field 0.
            this.nCheckSum = (nCheckSum & 0x0000FFFF);
            return status;
        }

        private bool CheckFileExite()
        {
            return File.Exists(sFullPath);
        }

        private bool GetParameter(String[] sParameter)
        {
            bool fgStatus = true;
 
            foreach (string arg in sParameter)
            {
                String s = arg;
                //Except white Space
                s = s.ToUpper();
                s = s.Replace("\t", " ");
                s = s.Trim();

                // This is a prefix test, so "/HELP" also counts as help.
                if (s.IndexOf("/?") == 0)
                {
                    bHelp = true;
                }
                else if (s.IndexOf("/H") == 0)
                {
                    bHelp = true;
                }
                else if (s.IndexOf("/P:") == 0)
                {
                    s = s.Substring("/P:".Length);
                    // The first /P: wins and later ones are ignored. A bare "/P:" leaves the path
                    // empty.
                    if(sWorkPath == "")
                    {
                        sWorkPath = s;
                    }
                }
                else if (s.IndexOf("/F:") == 0)
                {
                    s = s.Substring("/F:".Length);
                    if(sWorkFile == "")
                    {
                        sWorkFile = s;
                    }
                }
            }
            // Both switches are required, and /? or /H asks for the help text instead.
            if (bHelp == true)
            {
                fgStatus = false;
            }
            if (sWorkFile == "")
            {
                fgStatus = false;
            }
            if (sWorkPath == "")
            {
                fgStatus = false;
            }
            
            if (fgStatus == true)
            {
                // sWorkPath is non-empty here, because an empty path already failed above. For
                // example, "/P:C:\TMP" and "/F:A.BIN" give "C:\TMP\A.BIN".
                if (sWorkPath[sWorkPath.Length - 1] == '/')
                {
                    sFullPath = sWorkPath + sWorkFile;
                }
                else
                {
                    sFullPath = sWorkPath + "\\" + sWorkFile;
                }
            }
            return fgStatus;
        }

        public void PrintCheckSum()
        {
            System.Console.WriteLine("");
            // With no width, leading zeros are dropped: 0x00F0 prints as 0xF0.
            System.Console.WriteLine("{0} Checksum => 0x{1:X}", sWorkFile, nCheckSum);
        }

        void PrintCopyRight()
        {
            Assembly a = Assembly.GetExecutingAssembly();

            // The build number follows the minor number with no separator.
            System.Console.WriteLine("WCHKSUM Copyright (C) 2009-2012 by Garnelia CO. RD513        Rev. {0}.{1}{2}", a.GetName().Version.Major, a.GetName().Version.Minor, a.GetName().Version.Build);
            System.Console.WriteLine("");
        }
        void PrintHelp()
        {
            System.Console.WriteLine("Use Command Line Mode or Double-click the Mouse to Entry GUI");
            System.Console.WriteLine("");
            System.Console.WriteLine("Syntax: WCHKSUM.exe [/Parameter]");
            System.Console.WriteLine("  /P:[Work Path]    Work Path, Defaule: Current Path");
            System.Console.WriteLine("  /F:[Work File]    Work File");
            System.Console.WriteLine("  /? /H             Help");
        }
    }
}
