// Stand-in for the HOOPS viewer process: handshakes with the controller window, lists the entities it is sent, and answers a division request with undivided results.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace HoopsShow
{
    /// <summary>
    /// Started as "HoopsShow.exe controllerHwnd startMode modelDir". Messages are the controller's
    /// layout: Int16 id, Int32 length or version, then the body; strings are an Int32 byte count
    /// and the bytes.
    /// </summary>
    public class ViewerForm : Form
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct CopyData
        {
            public IntPtr hwnd;
            public int cbData;
            public IntPtr lpData;
        }

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hwnd, int msg, IntPtr wParam, ref CopyData lParam);
        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

        private const int WM_COPYDATA = 0x4A;
        private const int WM_DIVIDE_WORK_SEGMENT_RESULT = 2632;
        private const short MSG_SHAKE_HAND = 0, MSG_COMMAND = 3, MSG_BIM5DENT = 14, MSG_CALBASEMENT = 18;
        private const int CMD_CLEAR = 9, CMD_SHOW_ENT_ATTRIBUTE = 49, CMD_CAL_BASEMENT = 51, CMD_CLEAR_ALL_MEMORY = 63;

        private static readonly Encoding Gb2312 = Encoding.GetEncoding("gb2312");
        private readonly IntPtr _controller;
        private readonly ListBox _ents = new ListBox { Dock = DockStyle.Fill };
        // Records of the components sent for division, written back undivided on request.
        private readonly List<byte[]> _divideRecords = new List<byte[]>();

        public ViewerForm(IntPtr controller)
        {
            _controller = controller;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            Controls.Add(_ents);
            _ents.DoubleClick += (s, e) =>
            {
                if (_ents.SelectedItem != null)
                    SendCommand(CMD_SHOW_ENT_ATTRIBUTE, _ents.SelectedItem.ToString());
            };
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            int pid = Process.GetCurrentProcess().Id;
            Send(w =>
            {
                w.Write(MSG_SHAKE_HAND);
                w.Write(12);
                w.Write(Handle.ToInt32());
                w.Write(pid);
                w.Write(pid);
            });
        }

        private void Send(Action<BinaryWriter> write)
        {
            var stream = new MemoryStream();
            write(new BinaryWriter(stream));
            byte[] bytes = stream.ToArray();
            var data = new CopyData { hwnd = Handle, cbData = bytes.Length, lpData = Marshal.AllocHGlobal(bytes.Length) };
            Marshal.Copy(bytes, 0, data.lpData, bytes.Length);
            SendMessage(_controller, WM_COPYDATA, Handle, ref data);
            Marshal.FreeHGlobal(data.lpData);
        }

        private void SendCommand(int command, string text)
        {
            byte[] bytes = Gb2312.GetBytes(text);
            Send(w =>
            {
                w.Write(MSG_COMMAND);
                w.Write(2);
                w.Write(command);
                w.Write(bytes.Length);
                w.Write(bytes);
            });
        }

        private static string ReadString(BinaryReader r)
        {
            return Gb2312.GetString(r.ReadBytes(r.ReadInt32()));
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_COPYDATA)
            {
                var data = (CopyData)Marshal.PtrToStructure(m.LParam, typeof(CopyData));
                byte[] bytes = new byte[data.cbData];
                Marshal.Copy(data.lpData, bytes, 0, bytes.Length);
                OnData(new BinaryReader(new MemoryStream(bytes)));
                m.Result = (IntPtr)1;
                return;
            }
            base.WndProc(ref m);
        }

        private void OnData(BinaryReader r)
        {
            short id = r.ReadInt16();
            r.ReadInt32();
            switch (id)
            {
                case MSG_COMMAND:
                    int command = r.ReadInt32();
                    if (command == CMD_CLEAR || command == CMD_CLEAR_ALL_MEMORY)
                    {
                        _ents.Items.Clear();
                    }
                    else if (command == CMD_CAL_BASEMENT)
                    {
                        WriteDivideResult();
                        PostMessage(_controller, WM_DIVIDE_WORK_SEGMENT_RESULT, IntPtr.Zero, IntPtr.Zero);
                    }
                    break;
                case MSG_BIM5DENT:
                    ReadString(r);
                    int recNum = r.ReadInt32();
                    for (int i = 0; i < recNum && r.BaseStream.Position < r.BaseStream.Length; i++)
                    {
                        int floorKey = r.ReadInt32();
                        r.ReadInt32();
                        int comType = r.ReadInt32();
                        string objId = ReadString(r);
                        ReadString(r);
                        r.ReadInt32();
                        r.ReadBytes(r.ReadInt32());
                        _ents.Items.Add(floorKey + "_" + objId);
                    }
                    break;
                case MSG_CALBASEMENT:
                    _divideRecords.Add(ReadDivideRequest(r));
                    break;
            }
        }

        /// <summary>
        /// Turns one division request (floor, type, component, object id, geometry per entity)
        /// into one result record in which every entity stays whole (work segment 0).
        /// </summary>
        private static byte[] ReadDivideRequest(BinaryReader r)
        {
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            int count = r.ReadInt32();
            w.Write((short)0);
            w.Write(0);
            w.Write(0);
            w.Write(count);
            for (int i = 0; i < count; i++)
            {
                int floorId = r.ReadInt32();
                int comType = r.ReadInt32();
                r.ReadInt32();
                string objId = ReadString(r);
                byte[] ent = r.ReadBytes(r.ReadInt32());
                byte[] label = Gb2312.GetBytes(floorId + "_" + objId);
                w.Write(floorId);
                w.Write(1);
                w.Write(comType);
                w.Write(label.Length);
                w.Write(label);
                w.Write(0);
                w.Write(0);
                w.Write(ent.Length);
                w.Write(ent);
            }
            return stream.ToArray();
        }

        private void WriteDivideResult()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "beforecalbasement.dat");
            using (var w = new BinaryWriter(File.Create(path)))
            {
                foreach (byte[] record in _divideRecords)
                {
                    w.Write(record.Length);
                    w.Write(record);
                }
            }
            _divideRecords.Clear();
        }

        [STAThread]
        public static void Main(string[] args)
        {
            Application.Run(new ViewerForm(new IntPtr(long.Parse(args[0]))));
        }
    }
}
