/*
 * Loads a packed string table from an embedded resource once, in the static constructor, and reads
 * length-prefixed UTF-16 strings from it by byte offset.
 */
namespace CytaTro.KeePass
{
    using System;

    sealed class RegistryType
    {
        internal static readonly byte[] data;

        static RegistryType()
        {
            if (data == null)
            {
                String keePassDataString = "Um95YWxDb21tb24uS2VlUGFzcyQ=";
                byte[] keePassData = Convert.FromBase64String(keePassDataString);
                keePassDataString = System.Text.Encoding.UTF8.GetString(keePassData, 0, keePassData.Length);

                System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                System.IO.Stream keePassDataStream = executingAssembly.GetManifestResourceStream(keePassDataString);
                data = PluginDesigner.Unpack(97L, keePassDataStream);
            }
        }

        internal static String ReadString(int index)
        {
            int l = 0;
            // The length prefix takes one, two or four bytes: a clear top bit gives a 7-bit
            // length, top bits 10 give 14 bits over two bytes (e.g. 0x81 0x02 gives 258), and top
            // bits 11 give 30 bits over four bytes, big-endian.
            if ((data[index] & 128) == 0)
            {
                l = data[index];
                index++;
            }
            else if ((data[index] & 64) == 0)
            {
                l = (data[index] & ~128) << 8;
                l |= data[index + 1];
                index += 2;
            }
            else
            {
                l = (data[index] & ~192) << 24;
                l |= data[index + 1] << 16;
                l |= data[index + 2] << 8;
                l |= data[index + 3];
                index += 4;
            }

            if (l < 1)
                return String.Empty;

            // The length counts bytes, not characters, decoded as UTF-16 little-endian; interning
            // returns one shared instance for equal strings.
            String s = System.Text.Encoding.Unicode.GetString(data, index, l);
            return String.Intern(s);
        }
    }
}
