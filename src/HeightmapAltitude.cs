/*
 * Remaps every heightmap sample from its current altitude range to a new high and low, shifting
 * when the span is unchanged and scaling otherwise.
 */
using System;

namespace HMCS {
	public class HeightmapAltitude {

		/*
			Altitude is only affected by the high and low scaled values.
		*/
		public void Altitude(Heightmap hmHmap, int iNewAltHigh, int iNewAltLow) {

			int i;
			UInt16 z16;
			double dRange, dValue;

			// Equal spans shift: old 100..600 to 200..700 adds 100 to every sample.
			if ((iNewAltHigh - iNewAltLow) == (hmHmap.AltitudeHigh - hmHmap.AltitudeLow)) {
				if (iNewAltLow > hmHmap.AltitudeLow) {
					z16 = (UInt16)(iNewAltLow - hmHmap.AltitudeLow);
					for (i = 0; i < hmHmap.Size; i++) {
						hmHmap.Array[i] += z16;
					}
				}
				else {
					z16 = (UInt16)(hmHmap.AltitudeLow - iNewAltLow);
					for (i = 0; i < hmHmap.Size; i++) {
						hmHmap.Array[i] -= z16;
					}
				}
			}
			else {
				// Otherwise scale: old 0..1000 to new 0..2000 gives 2.0, so 300 becomes 600 plus
				// the new low, clamped to 0..65535.
				dRange = (double)(iNewAltHigh - iNewAltLow) / (double)(hmHmap.AltitudeHigh - hmHmap.AltitudeLow);

				for (i = 0; i < hmHmap.Size; i++) {
					z16 = hmHmap.Array[i];
					z16 -= (UInt16)hmHmap.AltitudeLow;
					dValue = z16 * dRange;
					dValue += iNewAltLow;
					if (dValue > 65535) dValue = 65535;
					if (dValue < 0) dValue = 0;
					hmHmap.Array[i] = (UInt16)dValue;
				}
			}
		}
	}
}
