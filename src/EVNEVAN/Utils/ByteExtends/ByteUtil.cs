/*
 * Extension helpers that resize, slice and print byte arrays, and compare or overwrite an array's
 * tail. The tail operations line up with the trailing bytes that CryptUtil leaves out of its
 * default hash.
 */
using System.Linq;
using System;

namespace EVNEVAN.Utils.ByteExtends
{
    public static class ByteUtil
    {
        /// <summary>
        /// length is added to the current size rather than used as the new size. The default of 16
        /// appends sixteen zero bytes, and -16 on a 40-byte array keeps the first 24. A result
        /// below zero throws.
        /// </summary>
        public static byte[] _setSize(this byte[] data, int length = 16)
        {
            if (data.Length + length < 0)
                throw new Exception("Error trimMD5Length Length");

            if (data.Length + length == 0)
                return new byte[0];

            byte[] arr = new byte[data.Length + length];
            int copylength = Math.Min(data.Length + length, data.Length);


            for (int i = 0; i < arr.Length; i++)
            {
                if (i < copylength)
                    arr[i] = data[i];
                else
                    arr[i] = 0;
            }
            return arr;
        }

        public static byte[] _subBytes(this byte[] data, int count = 0, int offset = 0)
        {
            // A count of 0 or less returns null, not an empty array.
            if (count <= 0)
                return null;
            
            byte[] targetByte = new byte[count];

            for (int i = 0; i < count; i++)
            {
                // A negative offset counts back from the end, so an offset of -16 with a count of
                // 16 returns the last sixteen bytes.
                int index = (offset < 0 ? data.Length + offset : offset) + i;
                targetByte[i] = data[index];
            }
            return targetByte;
        }

        public static string _toString(this byte[] data)
        {
            string s = string.Empty;
            foreach (var item in data)
            {
                // Each value is written in decimal followed by a comma, so {1, 20} gives "1,20,".
                s += item + ",";
            }
            return s;
        }

        public static bool _equalsEnd(this byte[] data, byte[] target)
        {
            for (int i = 0; i < target.Length; i++)
            {
                // Compares target with the last target.Length bytes of data.
                if (data[data.Length - target.Length + i] != target[i])
                 return false;
            }
            return true;
        }

        public static void _copyEnd(this byte[] data, byte[] target)
        {
            for (int i = 0; i < target.Length; i++)
            {
                // Overwrites the tail of data in place, and data keeps its length.
                data[data.Length - target.Length + i] = target[i];
            }
        }
    }
}
