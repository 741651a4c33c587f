/*
 * Static helpers that round doubles into clamped integers, turn counts into short strings by
 * picking the largest unit the value strictly exceeds, and reverse the byte order of 16-bit,
 * 32-bit and float values. The methods share no state and need no call order. HeightmapResample
 * relies on DoubleToInt32 to pick source cells.
 */
using System;
using System.Text;

namespace HMCS
{
    public static class Conversion
    {
        /// <summary>
        /// Values above int range clamp to MaxValue and values below it to MinValue. Otherwise,
        /// adding or subtracting 0.5 before the truncating cast rounds half away from zero, so 2.5
        /// gives 3, 2.4 gives 2 and -2.5 gives -3.
        /// </summary>
        public static int DoubleToInt32(double d)
        {
            if (d >= 0.0f)
            {
                if (d > 0x7fffffff)
                {
                    return System.Int32.MaxValue;
                }

                return (int)(d + 0.50f);
            }

            if (d < -2147483648.0f)
            {
                return System.Int32.MinValue;
            }

            return (int)(d - 0.50f);
        }

        /// <summary>
        /// Clamps to 0..65535, then rounds halves up through the truncating cast, so 1.5 gives 2
        /// and 65534.7 gives 65535.
        /// </summary>
        public static ushort DoubleToUInt16(double d)
        {
            if (d < 0.0f)
            {
                return 0;
            }

            if (d > 65535.0f)
            {
                return 65535;
            }

            return (ushort)(d + 0.50f);
        }

        /// <summary>
        /// Thresholds are strict, so exactly 1000 prints "1000u" and exactly 1000000 prints
        /// "1000.0k". The 0.0# format keeps one or two decimals, so 2500000 gives "2.5m".
        /// </summary>
        public static string UnitsToStringUKM(int iUnits)
        {
            if (iUnits > 1000000)
            {
                return string.Format("{0:0.0#}m", (double)iUnits / 1000000.0d);
            }

            if (iUnits > 1000)
            {
                return string.Format("{0:0.0#}k", (double)iUnits / 1000.0d);
            }


            return string.Format("{0}u", iUnits);
        }

        /// <summary>
        /// There are 100 cm to the metre and 100000 to the kilometre, so 150000 gives "1.5 km"
        /// while 100 stays "100 cm".
        /// </summary>
        public static string CmToStringCmMeKm(int iCm)
        {
            if (iCm > 100000)
            {
                return string.Format("{0:0.0#} km", (double)iCm / 100000.0d);
            }

            if (iCm > 100)
            {
                return string.Format("{0:0.0#} m", (double)iCm / 100.0d);
            }


            return string.Format("{0} cm", iCm);
        }

        /// <summary>
        /// The input is divided by 1000 to get km, so 250 prints as "0.25 km".
        /// </summary>
        public static string MeToStringMeKm(int iMe)
        {
            // Only values above 100 switch to km, so 100 prints "100 m" and 101 prints "0.1 km".
            if (iMe > 100)
            {
                return string.Format("{0:0.0#} km", (double)iMe / 1000.0d);
            }


            return string.Format("{0} m", iMe);
        }

        /// <summary>
        /// There are 12 inches to the foot and 63360 to the mile, so 18 gives "1.5 ft".
        /// </summary>
        public static string InToStringInFtMi(int iIn)
        {
            if (iIn > 63360)
            {
                return string.Format("{0:0.0#} mi", (double)iIn / 63360.0d);
            }

            if (iIn > 12)
            {
                return string.Format("{0:0.0#} ft", (double)iIn / 12.0d);
            }


            return string.Format("{0} in", iIn);
        }

        public static string FtToStringFtMi(int iFt)
        {
            if (iFt > 5280)
            {
                return string.Format("{0:0.0#} mi", (double)iFt / 5280.0d);
            }


            return string.Format("{0} ft", iFt);
        }

        /// <summary>
        /// Units step by powers of 1024. GB and MB use the n format with iDecimalPlaces decimals
        /// and group separators, so 1342177280 with 2 places gives "1.25 GB". The kb branch uses
        /// integer division and truncates, so 1536 gives "1 kb". Zero and negative counts fall
        /// through to bytes.
        /// </summary>
        public static string LongToMemorySize(long lNumber, int iDecimalPlaces)
        {
            if (lNumber > 1073741824)
            {
                return string.Format("{0:n" + Convert.ToString(iDecimalPlaces) + "} GB", (double)lNumber / (double)1073741824);
            }

            if (lNumber > 1048576)
            {
                return string.Format("{0:n" + Convert.ToString(iDecimalPlaces) + "} MB", (double)lNumber / (double)1048576);
            }

            if (lNumber > 1024)
            {
                return string.Format("{0} kb", lNumber / 1024);
            }


            return string.Format("{0} bytes", lNumber);
        }

        public static string LongToMemorySize(long lNumber)
        {
         	return Conversion.LongToMemorySize(lNumber, 0);
        }

        public static string IntToMemorySize(int iNumber, int iDecimalPlaces)
        {
            if (iNumber > 1073741824)
            {
                return string.Format("{0:n" + Convert.ToString(iDecimalPlaces) + "} GB", (double)iNumber / (double)1073741824);
            }

            if (iNumber > 1048576)
            {
                return string.Format("{0:n" + Convert.ToString(iDecimalPlaces) + "} MB", (double)iNumber / (double)1048576);
            }

            if (iNumber > 1024)
            {
                return string.Format("{0} kb", iNumber / 1024);
            }

            return string.Format("{0} bytes", iNumber);
        }

        public static string IntToMemorySize(int iNumber)
        {
            return Conversion.IntToMemorySize(iNumber, 0);
        }

        /// <summary>
        /// Reverses the two bytes and reads them back unsigned, so -2 (0xFFFE) returns 0xFEFF,
        /// which is 65279. It only reverses the GetBytes output, so the swap does not depend on the
        /// machine's byte order.
        /// </summary>
        public static ushort SwapEndianShort(short sValue)
        {
            byte[] abValue;

            abValue = BitConverter.GetBytes(sValue);
            Array.Reverse(abValue);

            return BitConverter.ToUInt16(abValue, 0);
        }

        public static ushort SwapEndianUShort(ushort usValue)
        {
            byte[] abValue;

            abValue = BitConverter.GetBytes(usValue);
            Array.Reverse(abValue);

            return BitConverter.ToUInt16(abValue, 0);
        }

        /// <summary>
        /// Works like SwapEndianShort on four bytes and returns the reordered bits as a uint, so
        /// 0x01020304 gives 0x04030201.
        /// </summary>
        public static uint SwapEndianInt(int iValue)
        {
            byte[] abValue;


            abValue = BitConverter.GetBytes(iValue);
            Array.Reverse(abValue);

            return BitConverter.ToUInt32(abValue, 0);
        }

        public static uint SwapEndianUInt(uint uiValue)
        {
            byte[] abValue;

            abValue = BitConverter.GetBytes(uiValue);
            Array.Reverse(abValue);

            return BitConverter.ToUInt32(abValue, 0);
        }

        public static float SwapEndianFloat(float fValue)
        {
            byte[] abValue;

            abValue = BitConverter.GetBytes(fValue);
            Array.Reverse(abValue);

            return BitConverter.ToSingle(abValue, 0);
        }

        public static ushort SwapUShortBytes(ushort usValue)
        {
            uint uiByte0;
            uint uiByte1;
            ushort usResult;

            // The low byte moves up and the high byte moves down, so 0x1234 gives 0x3412, without
            // the array the BitConverter versions allocate.
            uiByte0 = (uint)(usValue & 0x00ff) << 8;
            uiByte1 = (uint)(usValue & 0xff00) >> 8;

            usResult = (ushort)(uiByte1 + uiByte0);

            return usResult;
        }
    }
}
