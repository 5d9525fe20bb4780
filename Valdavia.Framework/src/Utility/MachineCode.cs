/*
 * Builds a hardware fingerprint for the running machine. A static constructor queries WMI once for
 * the serial numbers of the base board, processor, BIOS and physical disks, and stores them in the
 * shared CurrentMachineCode instance. Hash then reduces the four strings to a single SHA-1 hex
 * digest. Each WMI query runs in its own try block, so a class that cannot be read does not stop
 * the others from being collected.
 */
using System;
using System.Linq;
using System.Management;
using System.Text;

namespace Valdavia.Framework.Utility
{
    /// <summary>
    /// 获取机器码
    /// </summary>
    public class MachineCode
    {
        /// <summary>
        /// Assigned by the static constructor before the type is first used; only this class can
        /// replace it.
        /// </summary>
        public static MachineCode CurrentMachineCode
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取CPU、硬盘、BIOS、主板等信息
        /// </summary>
        static MachineCode()
        {

            CurrentMachineCode = new MachineCode()
            {
                BaseBoardID = string.Empty,
                BiosID = string.Empty,
                CpuID = string.Empty,
                HardDiskID = string.Empty
            };
            ManagementObjectCollection moc = null;
            try
            {
                var mc = new ManagementClass("Win32_BaseBoard");
                moc = mc.GetInstances();

                // Instances whose property is null are skipped. The rest are trimmed and joined
                // with single spaces, so two boards yield "A B", and no usable instance leaves an
                // empty string. The same pattern repeats for the other three classes.
                foreach (var mo in moc.OfType<ManagementBaseObject>().Where(mo => mo.Properties["SerialNumber"].Value != null))
                {
                    CurrentMachineCode.BaseBoardID += string.Format("{0} ", mo.Properties["SerialNumber"].Value.ToString().Trim());
                }
                CurrentMachineCode.BaseBoardID = CurrentMachineCode.BaseBoardID.Trim();
            }
            catch { }

            try
            {
                var mc = new ManagementClass("Win32_Processor");
                moc = mc.GetInstances();
                // This query reads ProcessorId, while the other three read SerialNumber.
                foreach (var mo in moc.OfType<ManagementBaseObject>().Where(mo => mo.Properties["ProcessorId"].Value != null))
                {
                    CurrentMachineCode.CpuID += string.Format("{0} ", mo.Properties["ProcessorId"].Value.ToString().Trim());
                }
                CurrentMachineCode.CpuID = CurrentMachineCode.CpuID.Trim();
            }
            catch { }

            try
            {
                var mc = new ManagementClass("Win32_BIOS");
                moc = mc.GetInstances();
                foreach (var mo in moc.OfType<ManagementBaseObject>().Where(mo => mo.Properties["SerialNumber"].Value != null))
                {
                    CurrentMachineCode.BiosID += string.Format("{0} ", mo.Properties["SerialNumber"].Value.ToString().Trim());
                }
                CurrentMachineCode.BiosID = CurrentMachineCode.BiosID.Trim();
            }
            catch { }

            try
            {
                var mc = new ManagementClass("Win32_PhysicalMedia");
                moc = mc.GetInstances();
                // Every Win32_PhysicalMedia instance with a serial contributes, so adding or
                // removing a drive changes HardDiskID and therefore Hash.
                foreach (var mo in moc.OfType<ManagementBaseObject>().Where(mo => mo.Properties["SerialNumber"].Value != null))
                {
                    CurrentMachineCode.HardDiskID += string.Format("{0} ", mo.Properties["SerialNumber"].Value.ToString().Trim());
                }
                CurrentMachineCode.HardDiskID = CurrentMachineCode.HardDiskID.Trim();
            }
            catch { }
        }

        /// <summary>
        /// 机器码实体
        /// </summary>
        public MachineCode() { CpuID = BaseBoardID = HardDiskID = BiosID = string.Empty; }
        /// <summary>
        /// CPU序列号
        /// </summary>
        public string CpuID { get; set; }

        /// <summary>
        /// 主板序列号
        /// </summary>
        public string BaseBoardID { get; set; }

        /// <summary>
        /// 硬盘序列号
        /// </summary>
        public string HardDiskID { get; set; }

        /// <summary>
        /// BIOS序列号
        /// </summary>
        public string BiosID { get; set; }

        public string Hash
        {
            get
            {
                // Recomputed on every read. This format string fixes the order as base board, CPU,
                // BIOS, disk, and reordering it changes every hash. Empty parts still keep their
                // dashes, for example "---" when all four are empty.
                var result = SHA1_Hash(string.Format("{0}-{1}-{2}-{3}", this.BaseBoardID, this.CpuID, this.BiosID, this.HardDiskID));
                return result;
            }
        }

        private static string SHA1_Hash(string str_sha1_in)
        {
            try
            {
                System.Security.Cryptography.SHA1 sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
                // Text is encoded with Encoding.Default rather than a fixed named encoding.
                byte[] bytes_sha1_in = System.Text.Encoding.Default.GetBytes(str_sha1_in);
                byte[] bytes_sha1_out = sha1.ComputeHash(bytes_sha1_in);
                // BitConverter produces uppercase pairs like "0A-1B"; removing the dashes leaves
                // 40 hex characters for SHA-1's 20 bytes.
                string str_sha1_out = BitConverter.ToString(bytes_sha1_out);
                str_sha1_out = str_sha1_out.Replace("-", "");
                return str_sha1_out;
            }
            catch (Exception)
            {
                // Any failure yields an empty string instead of propagating an exception.
                return "";
            }
        }



    }
}
