using System;

namespace DALRIZO.Utilities
{
    /// <summary>
    /// This Class implements the equation of state for the physical properties of sea water that was recommendated by UNESCO in 1980.
    /// </summary>
    public static class UnescoEquationOfState
    {
        /// <summary>
        /// C2S constants feed CalculateSalinity and the lettered groups feed CalculateDensity. In
        /// the C2S groups index 0 is the highest power, because Horner evaluation starts there; in
        /// the lettered groups the digit equals the power of temperature.
        /// </summary>
        private const double gm_fC2S0_0 = 1.0031e-9;
        private const double gm_fC2S0_1 = -6.9698e-7;
        private const double gm_fC2S0_2 = 1.104259e-4;
        private const double gm_fC2S0_3 = 2.00564e-2;
        private const double gm_fC2S0_4 = 6.766097e-1;
        private const double gm_fC2S1_0 = 3.989e-15;
        private const double gm_fC2S1_1 = -6.370e-10;
        private const double gm_fC2S1_2 = 2.070e-5;
        private const double gm_fC2S1_3 = 4.4640e-4;
        private const double gm_fC2S1_4 = 3.426e-2;
        private const double gm_fC2S2_0 = 3.107e-3;
        private const double gm_fC2S2_1 = 4.215e-1;
        private const double gm_fC2S2_2 = 15;
        private const double gm_fC2S2_3 = 42.914;
        private const double gm_fC2S3_0 = 2.7081;
        private const double gm_fC2S3_1 = -7.0261;
        private const double gm_fC2S3_2 = 14.0941;
        private const double gm_fC2S3_3 = 25.3851;
        private const double gm_fC2S3_4 = -0.1692;
        private const double gm_fC2S3_5 = 0.0080;
        private const double gm_fC2S3_6 = 0.0162;
        private const double gm_fC2S3_7 = 0.0636;
        private const double gm_fC2S3_8 = -0.0144;
        private const double gm_fC2S3_9 = -0.0375;
        private const double gm_fC2S3_10 = -0.0066;
        private const double gm_fC2S3_11 = -0.0056;
        private const double gm_fC2S3_12 = 0.0005;
        private const double gm_fA0 = 999.842594;
        private const double gm_fA1 = 0.06793952;
        private const double gm_fA2 = -9.095290e-3;
        private const double gm_fA3 = 1.001685e-4;
        private const double gm_fA4 = -1.120083e-6;
        private const double gm_fA5 = 6.536332e-9;
        private const double gm_fB0 = 0.824493;
        private const double gm_fB1 = -4.0899e-3;
        private const double gm_fB2 = 7.6438e-5;
        private const double gm_fB3 = -8.2467e-7;
        private const double gm_fB4 = 5.3875e-9;
        private const double gm_fC0 = -5.72466e-3;
        private const double gm_fC1 = 1.0227e-4;
        private const double gm_fC2 = -1.6546e-6;
        private const double gm_fD0 = 4.8314e-4;
        private const double gm_fE0 = 19652.21;
        private const double gm_fE1 = 148.4206;
        private const double gm_fE2 = -2.327105;
        private const double gm_fE3 = 1.360477e-2;
        private const double gm_fE4 = -5.155288e-5;
        private const double gm_fH0 = 3.239908;
        private const double gm_fH1 = 1.43713E-3;
        private const double gm_fH2 = 1.16092e-4;
        private const double gm_fH3 = -5.77905e-7;
        private const double gm_fK0 = 8.50935e-5;
        private const double gm_fK1 = -6.12293e-6;
        private const double gm_fK2 = 5.2787e-8;
        private const double gm_fM0 = -9.9348e-7;
        private const double gm_fM1 = 2.0816e-8;
        private const double gm_fM2 = 9.1697e-10;
        private const double gm_fI0 = 2.2838e-3;
        private const double gm_fI1 = -1.0981e-5;
        private const double gm_fI2 = -1.6078e-6;
        private const double gm_fJ0 = 1.91075e-4;
        private const double gm_fF0 = 54.6746;
        private const double gm_fF1 = -0.603459;
        private const double gm_fF2 = 1.09987e-2;
        private const double gm_fF3 = -6.167e-5;
        private const double gm_fG0 = 7.944e-2;
        private const double gm_fG1 = 1.6483e-2;
        private const double gm_fG2 = -5.3009e-4;

        /// <summary>
        /// Calculates salinity from the given pressure, temperature and conductivity values
        /// </summary>
        /// <param name="pressure">The pressure to use in the salinity calculation</param>
        /// <param name="temperature">The temperature to use in the salinity calculation</param>
        /// <param name="conductivity">The conductivity to use in the salinity calculation</param>
        /// <returns>The calculated salinity</returns>
        public static double CalculateSalinity(double pressure, double temperature, double conductivity)
        {
            // Quartic in temperature by Horner's rule; at temperature 0 it reduces to gm_fC2S0_4.
            double a = (((gm_fC2S0_0 * temperature + gm_fC2S0_1) * temperature
                + gm_fC2S0_2) * temperature + gm_fC2S0_3) * temperature + gm_fC2S0_4;
            // Cubic in pressure / 10 with no constant term, so b is 0 at zero pressure and the
            // bracket in h reduces to a.
            double b = ((gm_fC2S1_0 * pressure / 10.0 + gm_fC2S1_1) * pressure
                / 10.0 + gm_fC2S1_2) * pressure / 10.0;
            double c = (gm_fC2S1_3 * temperature + gm_fC2S1_4) * temperature + 1.0;
            double d = -gm_fC2S2_0 * temperature + gm_fC2S2_1;
            // e is temperature minus 15, so at 15 degrees the whole correction term after
            // gm_fC2S3_5 drops out.
            double e = temperature - gm_fC2S2_2;
            // Zero conductivity gives g, h and n of 0, so the result is gm_fC2S3_5 + e / (1 +
            // 0.0162 e) * gm_fC2S3_12, e.g. 0.0080 at 15 degrees, not 0.
            double g = conductivity / gm_fC2S2_3;
            double h = g / (a * (1 + b / (d * g + c)));
            // Math.Abs keeps Sqrt from returning NaN for a negative ratio, such as negative
            // conductivity. The polynomial below is therefore in half powers of h.
            double n = Math.Sqrt(Math.Abs(h));
            double o = ((((gm_fC2S3_0 * n + gm_fC2S3_1) * n + gm_fC2S3_2) * n +
                gm_fC2S3_3) * n + gm_fC2S3_4) * n + gm_fC2S3_5 + e / (1.0 + gm_fC2S3_6 * e)
                * (((((gm_fC2S3_7 + gm_fC2S3_8 * n) * n + gm_fC2S3_9) * n + gm_fC2S3_10) *
                n + gm_fC2S3_11) * n + gm_fC2S3_12);

            return o;
        }

        /// <summary>
        /// Calculates the speed of sound from the given pressure, temperature and salinity values
        /// </summary>
        /// <param name="pressure">The pressure to use in the speed of sound calculation</param>
        /// <param name="temperature">The temperature to use in the speed of sound calculation</param>
        /// <param name="salinity">The salinity to use in the speed of sound calculation</param>
        /// <returns>The calculated speed of sound</returns>
        public static double CalculateSpeedOfSound(double pressure, double temperature, double salinity)
        {
            double T = temperature;
            double S = salinity;
            // Same pressure / 100 scaling as CalculateDensity; RT holds P squared.
            double P = pressure / 100;
            double RT = P * P;
            // S to the power 1.5, e.g. S = 35 gives about 207.06. Negative salinity makes the cube
            // negative, and Sqrt then yields NaN for the whole result.
            double S_3 = System.Math.Sqrt(S * S * S);
            // Pure-water term at zero pressure. At T = 0, P = 0 and S = 0 the method returns
            // 1402.388.
            double A1 = 3.1419e-9 * T - 1.47797e-6;
            A1 = A1 * T + 3.3432e-4;
            A1 = A1 * T - 0.058109;
            A1 = A1 * T + 5.0383;
            A1 = A1 * T + 1402.388;
            double A2 = -6.126e-10 * T + 1.3632e-7;
            A2 = A2 * T - 8.1829e-6;
            A2 = A2 * T + 6.8999e-4;
            A2 = A2 * T + 0.153563;
            // The polynomial is finished before scaling, so A2, A3 and A4 carry P, P squared and P
            // cubed.
            A2 = A2 * P;
            double A3 = 1.0415e-12 * T - 2.5353e-10;
            A3 = A3 * T + 2.5986e-8;
            A3 = A3 * T - 1.7111e-6;
            A3 = A3 * T + 3.126e-5;
            A3 = A3 * RT;
            double A4 = -2.3654e-12 * T + 3.8513e-10;
            A4 = A4 * T - 9.7729e-9;
            A4 = A4 * (P * P * P);
            double A = A1 + A2 + A3 + A4;

            double B1 = -3.21e-8 * T + 2.008e-6;
            B1 = B1 * T + 7.166e-5;
            B1 = B1 * T - 0.01262;
            B1 = B1 * T + 1.389;
            double B2 = -2.0142e-10 * T + 1.0515e-8;
            B2 = B2 * T - 6.4928e-8;
            B2 = B2 * T - 1.2583e-5;
            B2 = B2 * T + 9.4742e-5;
            B2 = B2 * P;
            double B3 = 7.994e-12 * T - 1.6009e-10;
            B3 = B3 * T + 9.1061e-9;
            B3 = B3 * T - 3.9064e-7;
            B3 = B3 * RT;
            double B4 = -3.391e-13 * T + 6.651e-12;
            B4 = B4 * T + 1.1e-10;
            B4 = B4 * (P * P * P);
            double B = B1 + B2 + B3 + B4;

            // D multiplies S^1.5 and E multiplies S squared; with S = 0 only A remains.
            double D = -0.01922 - 4.42e-5 * T +
                (7.3637e-5 + 1.795e-7 * T) * P;
            double E = 0.001727 - 7.9836e-6 * P;
            double C = A + B * S + D * S_3 + E * S * S;

            return C;
        }

        /// <summary>
        /// Calculates density from the given pressure, temperature and salinity values
        /// </summary>
        /// <param name="pressure">The pressure to use in the density calculation</param>
        /// <param name="temperature">The temperature to use in the density calculation</param>
        /// <param name="salinity">The salinity to use in the density calculation</param>
        /// <returns>The calculated density</returns>
        public static double CalculateDensity(double pressure, double temperature, double salinity)
        {
            double T = temperature;
            double P = pressure / 100;
            // Salinity to the power 1.5; NaN for negative salinity, which then propagates into the
            // density.
            double S_3r = Math.Sqrt(salinity * salinity * salinity);

            //Density of pure water
            double Da_0 = ((((gm_fA5 * T + gm_fA4) * T + gm_fA3) * T + gm_fA2) * T + gm_fA1) * T + gm_fA0;

            //Add salinity terms
            double a = (((((gm_fB4 * T + gm_fB3) * T + gm_fB2) * T + gm_fB1) * T + gm_fB0) *
                salinity + ((gm_fC2 * T + gm_fC1) * T + gm_fC0) * S_3r + gm_fD0 *
                salinity * salinity);
            // Density at zero pressure. At T = 0 and S = 0 it is gm_fA0, 999.842594.
            double Da_1 = Da_0 + a;

            //Compression terms
            double b_0 = (((gm_fE4 * T + gm_fE3) * T + gm_fE2) * T + gm_fE1) * T + gm_fE0;
            double c_0 = ((gm_fH3 * T + gm_fH2) * T + gm_fH1) * T + gm_fH0;
            // Salinity terms of the pressure-free part, using the same S^1.5 as above.
            double Fw_0 = (((gm_fF3 * T + gm_fF2) * T + gm_fF1) * T + gm_fF0) * salinity
                + ((gm_fG2 * T + gm_fG1) * T + gm_fG0) * S_3r;

            // e_0 becomes the P squared coefficient and f_0 the P coefficient of F_T_P.
            double d_0 = (gm_fK2 * T + gm_fK1) * T + gm_fK0;
            double e_0 = d_0 + ((gm_fM2 * T + gm_fM1) * T + gm_fM0) * salinity;
            double f_0 = c_0 + ((gm_fI2 * T + gm_fI1) * T + gm_fI0) * salinity +
                gm_fJ0 * S_3r;

            // At P = 0 the divisor below is 1, so Den equals Da_1; pressure raises density by the
            // factor 1 / (1 - P / F_T_P).
            double F_T_P = b_0 + Fw_0 + f_0 * P + e_0 * P * P;

            //Density of seawater
            double Den = Da_1 / (1 - P / F_T_P);

            return Den;
        }

        /// <summary>
        /// Calculates the depth from the given Pressure and Latidude values
        /// </summary>
        /// <param name="pressure">The pressure to use in the depth calculation</param>
        /// <param name="latitude">The latitude to use in the depth calculation</param>
        /// <returns>The calculated depth</returns>
        public static double CalculateDepth(double pressure, double latitude)
        {
            // Degrees to radians. Only even powers of the sine are used, so the latitude sign
            // makes no difference.
            double lat = latitude * Math.PI / 180;
            // At the equator, where the sine is 0, g0 is 9.780318.
            double g0 = 9.780318 * (1.0 + 5.2788e-3 * Math.Pow(Math.Sin(lat), 2.0) +
                2.36e-5 * Math.Pow(Math.Sin(lat), 4));
            double gtemp = g0 + 1.092e-7 * pressure;
            // Quartic in pressure with no constant term, so zero pressure gives depth 0.
            double num = pressure * (0.972659 + pressure * (-2.2512e-7 + pressure *
                (2.279e-13 - pressure * 1.82e-19)));
            double depth = num / gtemp;

            return depth;
        }
    }
}
