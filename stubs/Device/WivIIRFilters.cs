// Stand-in for the F1 hardware and its driver: the IIR filter designer of the driver wrapper. Compute() designs the
// analog prototype (Butterworth, Chebyshev I/II, Bessel), moves it to the requested band and maps it to the sampled
// domain by the bilinear transform with pre-warping.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using MathNet.Numerics;

namespace WivF1
{
    public partial class WivIIRFilters
    {
        public enum WFILTER_TYPES { WFILTER_TYPE_BUTTERWORTH = 0, WFILTER_TYPE_CHEBYSHEV_I = 1, WFILTER_TYPE_CHEBYSHEV_II = 2, WFILTER_TYPE_BESSEL = 3,
            BUTTHERWORTH = WFILTER_TYPE_BUTTERWORTH, CHEBYSHEV_I = WFILTER_TYPE_CHEBYSHEV_I, CHEBYSHEV_II = WFILTER_TYPE_CHEBYSHEV_II, BESSEL = WFILTER_TYPE_BESSEL }
        public enum WRESPONSE_TYPES { WRESPONSE_TYPE_LOW_PASS = 0, WRESPONSE_TYPE_HIGH_PASS = 1, WRESPONSE_TYPE_BAND_PASS = 2,
            LOW_PASS = WRESPONSE_TYPE_LOW_PASS, HIGH_PASS = WRESPONSE_TYPE_HIGH_PASS, BAND_PASS = WRESPONSE_TYPE_BAND_PASS }

        /// <summary>Fixed-point scale of the coefficients handed to the boards (Q14).</summary>
        public const int COEFFICIENT_SCALE = 1 << 14;

        public WivIIRFilters()
        {
            Points = 1000; Order = 2; SamplingFrequency = 100; UpperFrequency = 10; LowerFrequency = 1; Ripple = 1;
            Coefficients = new int[0]; Amplitude = new float[0]; Phase = new float[0];
        }

        /// <summary>Designs the filter; fills Coefficients (b then a, Q14), Amplitude (dB) and Phase (rad) over Points
        /// frequencies from 0 to half the sampling frequency. Returns 0, or -1 when the request cannot be met.</summary>
        public int Compute()
        {
            int n = Math.Max(1, Order);
            double fs = SamplingFrequency;
            if (fs <= 0) return -1;
            List<Complex> z, p; double k;
            Prototype(n, out z, out p, out k);
            Func<double, double> warp = f => 2 * fs * Math.Tan(Math.PI * f / fs);
            switch (Response)
            {
                case WRESPONSE_TYPES.WRESPONSE_TYPE_HIGH_PASS:
                    {
                        if (LowerFrequency <= 0 || LowerFrequency >= fs / 2) return -1;
                        double w = warp(LowerFrequency);
                        k *= (Prod(z.Select(x => -x)) / Prod(p.Select(x => -x))).Real;
                        int extra = p.Count - z.Count;
                        z = z.Select(x => w / x).ToList(); p = p.Select(x => w / x).ToList();
                        for (int i = 0; i < extra; i++) z.Add(Complex.Zero);
                        break;
                    }
                case WRESPONSE_TYPES.WRESPONSE_TYPE_BAND_PASS:
                    {
                        if (LowerFrequency <= 0 || UpperFrequency <= LowerFrequency || UpperFrequency >= fs / 2) return -1;
                        double w1 = warp(LowerFrequency), w2 = warp(UpperFrequency);
                        double w0 = Math.Sqrt(w1 * w2), bw = w2 - w1;
                        int extra = p.Count - z.Count;
                        Func<List<Complex>, List<Complex>> band = l => l.SelectMany(x =>
                        {
                            Complex h = x * bw / 2, r = Complex.Sqrt(h * h - w0 * w0);
                            return new[] { h + r, h - r };
                        }).ToList();
                        z = band(z); p = band(p);
                        for (int i = 0; i < extra; i++) z.Add(Complex.Zero);
                        k *= Math.Pow(bw, extra);
                        break;
                    }
                default:
                    {
                        if (UpperFrequency <= 0 || UpperFrequency >= fs / 2) return -1;
                        double w = warp(UpperFrequency);
                        k *= Math.Pow(w, p.Count - z.Count);
                        z = z.Select(x => x * w).ToList(); p = p.Select(x => x * w).ToList();
                        break;
                    }
            }
            // Bilinear transform.
            double f2 = 2 * fs;
            double kd = k * (Prod(z.Select(x => f2 - x)) / Prod(p.Select(x => f2 - x))).Real;
            List<Complex> zd = z.Select(x => (f2 + x) / (f2 - x)).ToList();
            List<Complex> pd = p.Select(x => (f2 + x) / (f2 - x)).ToList();
            while (zd.Count < pd.Count) zd.Add(-Complex.One);
            // Numerator (b) and denominator (a), a[0] = 1.
            double[] b = Poly(zd).Select(c => c.Real * kd).ToArray();
            double[] a = Poly(pd).Select(c => c.Real).ToArray();

            Coefficients = b.Concat(a).Select(c => (int)Math.Round(c * COEFFICIENT_SCALE)).ToArray();
            int points = Math.Max(1, Points);
            Amplitude = new float[points]; Phase = new float[points];
            for (int i = 0; i < points; i++)
            {
                double w = Math.PI * i / Math.Max(1, points - 1);
                Complex e = Complex.FromPolarCoordinates(1, -w), num = 0, den = 0, ek = 1;
                for (int j = 0; j < b.Length; j++) { num += b[j] * ek; den += a[j] * ek; ek *= e; }
                Complex h = num / den;
                Amplitude[i] = (float)(20 * Math.Log10(h.Magnitude)); Phase[i] = (float)h.Phase;
            }
            return 0;
        }

        /// <summary>Analog low-pass prototype with its cut-off at 1 rad/s.</summary>
        void Prototype(int n, out List<Complex> z, out List<Complex> p, out double k)
        {
            z = new List<Complex>(); p = new List<Complex>();
            double ripple = Ripple > 0 ? Ripple : 1;
            switch (Type)
            {
                case WFILTER_TYPES.WFILTER_TYPE_CHEBYSHEV_I:
                    {
                        double eps = Math.Sqrt(Math.Pow(10, ripple / 10) - 1), mu = Trig.Asinh(1 / eps) / n;
                        for (int i = 0; i < n; i++)
                        {
                            double t = Math.PI * (2 * i + 1) / (2 * n);
                            p.Add(new Complex(-Math.Sinh(mu) * Math.Sin(t), Math.Cosh(mu) * Math.Cos(t)));
                        }
                        k = Prod(p.Select(x => -x)).Real;
                        if (n % 2 == 0) k /= Math.Sqrt(1 + eps * eps);
                        return;
                    }
                case WFILTER_TYPES.WFILTER_TYPE_CHEBYSHEV_II:
                    {
                        // Ripple is read as the stop-band attenuation in dB (at least 20 dB).
                        double rs = Math.Max(20, ripple);
                        double eps = 1 / Math.Sqrt(Math.Pow(10, rs / 10) - 1), mu = Trig.Asinh(1 / eps) / n;
                        for (int i = 0; i < n; i++)
                        {
                            double t = Math.PI * (2 * i + 1) / (2 * n);
                            p.Add(1 / new Complex(-Math.Sinh(mu) * Math.Sin(t), Math.Cosh(mu) * Math.Cos(t)));
                            if (Math.Abs(Math.Cos(t)) > 1e-12) z.Add(new Complex(0, 1 / Math.Cos(t)));
                        }
                        k = (Prod(p.Select(x => -x)) / Prod(z.Select(x => -x))).Real;
                        return;
                    }
                case WFILTER_TYPES.WFILTER_TYPE_BESSEL:
                    {
                        // Roots of the reverse Bessel polynomial, scaled so the high-frequency asymptote matches Butterworth.
                        double[] c = new double[n + 1];
                        for (int i = 0; i <= n; i++) c[i] = SpecialFunctions.Factorial(2 * n - i) / (Math.Pow(2, n - i) * SpecialFunctions.Factorial(i) * SpecialFunctions.Factorial(n - i));
                        p = FindRoots.Polynomial(c).ToList();
                        double scale = Math.Pow(c[0], 1.0 / n);
                        p = p.Select(x => x / scale).ToList();
                        k = Prod(p.Select(x => -x)).Real;
                        return;
                    }
                default:
                    for (int i = 0; i < n; i++) p.Add(Complex.FromPolarCoordinates(1, Math.PI * (2 * i + n + 1) / (2 * n)));
                    k = 1;
                    return;
            }
        }

        static Complex Prod(IEnumerable<Complex> l) { Complex r = 1; foreach (Complex c in l) r *= c; return r; }

        /// <summary>Coefficients (highest power first) of the polynomial with the given roots.</summary>
        static Complex[] Poly(List<Complex> roots)
        {
            Complex[] c = { 1 };
            foreach (Complex r in roots)
            {
                Complex[] n = new Complex[c.Length + 1];
                for (int i = 0; i < c.Length; i++) { n[i] += c[i]; n[i + 1] -= r * c[i]; }
                c = n;
            }
            return c;
        }
    }
}
