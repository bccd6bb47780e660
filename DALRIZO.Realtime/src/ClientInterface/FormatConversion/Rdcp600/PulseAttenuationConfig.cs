/*
 * Reads whether pulse attenuation is available and which parameter id it uses; availability is
 * true only when the byte equals exactly 1.
 */
using System;
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
	[CLSCompliant(false)]
	public class PulseAttenuationConfig
	{
		public bool PulseAttenuationAvailable { get; private set; }

		public ushort PulseAttenuationParamId { get; private set; }

		internal void Read(BinaryReader reader)
		{
			PulseAttenuationAvailable = (reader.Read_BYTE() == 1);
			PulseAttenuationParamId = reader.Read_WORD();
		}
	}
}
