using System;

namespace CraftingDead
{
	/// <summary>
	/// Struktura reprezentujici jednotliva pole v poli. V zasade nyni bude doplmenet 64 bitu.
	/// </summary>
	public struct CBitField64
	{
		/// <summary>
		/// Bityova informace povolee bunky - nastaveni bitu do hodnoty 1 urcuje povolenou bunku
		/// </summary>
		private ulong value;

		/// <summary>
		/// Vraci nejvyssi index v poli, kde je nastaven bit na 1
		/// </summary>
		public int GetHighestIndex()
		{
			// -1 means no bit is set.
			if (value == 0) {
				return -1;
			}
			// Scans from the top bit down, so the first hit is the highest. Example: value 0b1010
			// returns 3.
			for (int i = 63; i >= 0; i--) {
				if (GetBitInternal(i)) {
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Vraci hodnotu bitu na danem indexu
		/// </summary>
		/// <param name="pIndex">Index bitu v decimalni hodnote</param>
		/// <returns></returns>
		public bool GetBit(int pIndex)
		{
			if (pIndex < 0 || pIndex > 63) {
				throw new ArgumentOutOfRangeException("pIndex");
			}

			return GetBitInternal(pIndex);
		}

		private bool GetBitInternal(int pIndex)
		{
			// The cast to ulong comes before the shift. An int shift would mask the count to 5
			// bits and could never reach bits 32 to 63.
			return (this.value & (((ulong)1) << pIndex)) != 0;
		}

		/// <summary>
		/// Nastavi bit na pozici dle indexu
		/// </summary>
		/// <param name="pIndex">Index bitu v decimalni hodnote</param>
		/// <param name="pValue">true => nastavi hodnotu 1, false => nasatavi hodnotu 0</param>
		/// <returns></returns>
		public CBitField64 SetBit(int pIndex, bool pValue)
		{
			if (pIndex < 0 || pIndex > 63) {
				throw new ArgumentOutOfRangeException("pIndex");
			}

			if (pValue) {
				this.value |= ((ulong)1) << pIndex;
			} else {
				this.value &= ~(((ulong)1) << pIndex);
			}

			// Changes this instance and also returns a copy. Because this is a struct, calls
			// chained on the returned value change only that copy.
			return this;
		}

        public static implicit operator CBitField64(int num)
        {
            // A negative int is sign-extended, so -1 sets all 64 bits.
            return (ulong)num;
        }

        public static implicit operator CBitField64(ulong num)
        {
            return new CBitField64 { value = num };
        }

        public static implicit operator ulong(CBitField64 num)
        {
            return num.value;
        }

		/// <summary>
		/// Debug hodnot v Monosmodless Debugeru
		/// </summary>
		public override string ToString()
		{
			// Leading zeros are omitted. A value with bit 63 set prints as 64 binary digits.
			return Convert.ToString((long)value, 2) + " (" + value + ")";
		}
	}
}
