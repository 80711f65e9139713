using System;
using System.Text;

namespace WolfHoundPro
{
	/// <summary>
	/// The issuer's transform from a unit's serial number to its registration code. It is
	/// deterministic and keyed by the three Init values, so a code matches only with the values it
	/// was issued with.
	/// </summary>
	public class License
	{
		private uint Seed = 0;
		private uint Multiplier = 0;
		private uint Increment = 0;

		public void Init(uint seed, uint multiplier, uint increment)
		{
			Seed = seed;
			Multiplier = multiplier;
			Increment = increment;
		}

		/// <summary>
		/// Folds every character into the key, then writes 16 hexadecimal digits from it.
		/// </summary>
		public string Encrypt(string plain)
		{
			uint key = Seed;
			StringBuilder code = new StringBuilder();

			foreach (char c in plain)
				key = Mix(key ^ c);

			for (int i = 0; i < 4; i++)
			{
				key = Mix(key);
				code.Append((key >> 16).ToString("X4"));
			}
			return code.ToString();
		}

		private uint Mix(uint value)
		{
			value = unchecked(value * Multiplier + Increment);
			return (value << 13) | (value >> 19);
		}
	}
}
