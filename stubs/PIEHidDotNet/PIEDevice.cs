// Stand-in for the P.I. Engineering PIEHidDotNet library (the RailDriver desk). It holds only the
// members the program calls. A desk is "attached" while its state file exists; the files are named
// by the environment variable RAILDRIVER_STATE (several desks: paths separated by ':'). A state file
// holds the input report as whitespace-separated byte values: byte 0 is the report id, bytes 1-7
// the levers and bytes 8-13 the buttons as bits. It is read again on every ReadLast, so a running
// program sees edits. Each WriteData appends the written report to "<state file>.written".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PIEHidDotNet
{
    public class PIEDevice
    {
        const int reportLength = 14;
        readonly string statePath;
        bool open;

        PIEDevice(string statePath)
        {
            this.statePath = statePath;
        }

        public int HidUsagePage { get { return 12; } }
        public int Pid { get { return 210; } }
        public int ReadLength { get { return reportLength; } }
        public int WriteLength { get { return 9; } }

        public static PIEDevice[] EnumeratePIE()
        {
            var devices = new List<PIEDevice>();
            var paths = Environment.GetEnvironmentVariable("RAILDRIVER_STATE") ?? string.Empty;
            foreach (var path in paths.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (File.Exists(path))
                {
                    devices.Add(new PIEDevice(path));
                }
            }
            return devices.ToArray();
        }

        public int SetupInterface(bool unused = false)
        {
            open = true;
            return 0;
        }

        public int CloseInterface()
        {
            open = false;
            return 0;
        }

        public int ClearBuffer()
        {
            return 0;
        }

        /// <summary>
        /// Copies the desk's current report into dest in place: 507 when the interface is closed,
        /// 503 when dest is too short, 504 when the desk can not be read.
        /// </summary>
        public int ReadLast(ref byte[] dest)
        {
            if (!open) return 507;
            if (dest == null || dest.Length < reportLength) return 503;
            byte[] report;
            try
            {
                // Shared for writing, so a tester's program may rewrite the file at any moment.
                using (var reader = new StreamReader(new FileStream(statePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
                report = reader.ReadToEnd()
                    .Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                    .Select(byte.Parse).ToArray();
            }
            catch (Exception)
            {
                return 504;
            }
            for (int i = 0; i < reportLength; i++)
            {
                dest[i] = i < report.Length ? report[i] : (byte)0;
            }
            return 0;
        }

        public int WriteData(byte[] data)
        {
            if (!open) return 406;
            if (data == null || data.Length < WriteLength) return 403;
            File.AppendAllText(statePath + ".written", string.Join(" ", data) + Environment.NewLine);
            return 0;
        }
    }
}
