/*
 * Loads a packed byte table from an embedded resource once, in the static constructor. It then
 * reads fixed-size numbers or length-prefixed byte blocks from the table at a given byte offset;
 * ActivatorService and MemorySerializer read their flags here.
 */
namespace CytaTro.KeePass
{
    using System;

    sealed class SolutionSet
    {
        internal static readonly byte[] data = null;

        internal readonly int dataLength;

        static SolutionSet()
        {
            if (data == null)
            {
                String keePassDataString = "Um95YWxDb21tb24uS2VlUGFzcyU=";
                byte[] keePassData = Convert.FromBase64String(keePassDataString);
                keePassDataString = System.Text.Encoding.UTF8.GetString(keePassData, 0, keePassData.Length);

                System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                System.IO.Stream keePassDataStream = executingAssembly.GetManifestResourceStream(keePassDataString);
                data = PluginDesigner.Unpack(97L, keePassDataStream);
            }
        }

        internal static int ReadInt32(int index)
        {
            // BitConverter uses the machine's byte order and throws if fewer than the needed bytes
            // remain after index.
            return BitConverter.ToInt32(data, index);
        }

        internal static long ReadInt64(int index)
        {
            return BitConverter.ToInt64(data, index);
        }

        internal static float ReadSingle(int index)
        {
            return BitConverter.ToSingle(data, index);
        }

        internal static double ReadDouble(int index)
        {
            return BitConverter.ToDouble(data, index);
        }

        internal static void CopyTo(Array serializedObjectToCopyTo, int index)
        {
            int l = 0;

            // Uses the same one-, two- or four-byte length prefix as RegistryType.ReadString; a
            // zero length copies nothing.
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
                return;

            // Copies l bytes into the target starting at its first byte, so the target must be an
            // array of a primitive type with room for at least l bytes.
            Buffer.BlockCopy(data, index, serializedObjectToCopyTo, 0, l);
        }
    }
}
