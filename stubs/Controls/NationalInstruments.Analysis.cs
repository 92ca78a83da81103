// Stand-in for NationalInstruments.Analysis (Measurement Studio): scaled windows, amplitude/power spectra and their
// unit conversion, and cubic splines, handing the FFT, the windows and the spline fit on to MathNet.Numerics.
using System;
using System.Linq;
using System.Numerics;
using System.Text;
using MathNet.Numerics;
using MathNet.Numerics.IntegralTransforms;
using MathNet.Numerics.Interpolation;

namespace NationalInstruments.Analysis.Dsp
{
    public enum ScaledWindowType
    {
        Rectangular, Hanning, Hamming, BlackmanHarris, ExactBlackman, Blackman, FlatTop, BlackmanHarris4Term,
        BlackmanHarris7Term, LowSideLobe, BlackmanNuttall, Triangle, Kaiser, DolphChebyshev, Gaussian,
    }

    /// <summary>A window applied in place to a signal; Apply also reports its coherent gain and noise bandwidth (bins).</summary>
    public class ScaledWindow
    {
        readonly Func<int, double[]> m_make;
        // The window and its sums for the last length, swapped as one object so that concurrent calls stay consistent.
        sealed class Cache
        {
            internal Cache(double[] w) { W = w; Sum = w.Sum(); Sum2 = w.Sum(v => v * v); }
            internal readonly double[] W;
            internal readonly double Sum, Sum2;
        }
        Cache m_cache;

        ScaledWindow(Func<int, double[]> make) { m_make = make; }

        public void Apply(double[] data) { double cg, enbw; Apply(data, out cg, out enbw); }
        public void Apply(double[] data, out double coherentGain, out double equivalentNoiseBandwidth)
        {
            int n = data.Length;
            Cache c = m_cache;
            if (c == null || c.W.Length != n) m_cache = c = new Cache(n > 1 ? m_make(n) : Enumerable.Repeat(1.0, n).ToArray());
            for (int i = 0; i < n; i++) data[i] *= c.W[i];
            coherentGain = n > 0 ? c.Sum / n : 1;
            equivalentNoiseBandwidth = c.Sum != 0 ? n * c.Sum2 / (c.Sum * c.Sum) : 1;
        }

        // Symmetric cosine-sum window: sum of (-1)^k a_k cos(2 pi k i / (n - 1)).
        static double[] CosineSum(int n, params double[] a)
        {
            double[] w = new double[n];
            for (int i = 0; i < n; i++)
                for (int k = 0; k < a.Length; k++) w[i] += (k % 2 == 0 ? 1 : -1) * a[k] * System.Math.Cos(2 * System.Math.PI * k * i / (n - 1));
            return w;
        }

        public static ScaledWindow CreateRectangularWindow() { return new ScaledWindow(Window.Dirichlet); }
        public static ScaledWindow CreateHanningWindow() { return new ScaledWindow(Window.Hann); }
        public static ScaledWindow CreateHammingWindow() { return new ScaledWindow(Window.Hamming); }
        public static ScaledWindow CreateBlackmanWindow() { return new ScaledWindow(Window.Blackman); }
        public static ScaledWindow CreateExactBlackmanWindow() { return new ScaledWindow(n => CosineSum(n, 7938.0 / 18608, 9240.0 / 18608, 1430.0 / 18608)); }
        public static ScaledWindow CreateBlackmanHarrisWindow() { return new ScaledWindow(Window.BlackmanHarris); }
        public static ScaledWindow CreateBlackmanHarris4TermWindow() { return new ScaledWindow(Window.BlackmanHarris); }
        public static ScaledWindow CreateBlackmanHarris7TermWindow()
        {
            return new ScaledWindow(n => CosineSum(n, 0.27105140069342, 0.43329793923448, 0.21812299954311, 0.06592544638803, 0.01081174209837, 0.00077658482522, 0.00001388721735));
        }
        public static ScaledWindow CreateBlackmanNuttallWindow() { return new ScaledWindow(Window.BlackmanNuttall); }
        public static ScaledWindow CreateFlatTopWindow() { return new ScaledWindow(Window.FlatTop); }
        public static ScaledWindow CreateLowSideLobeWindow() { return new ScaledWindow(n => CosineSum(n, 0.323215218, 0.471492057, 0.17553428, 0.028497078, 0.001261367)); }
        public static ScaledWindow CreateTriangleWindow() { return new ScaledWindow(Window.Triangular); }
        /// <summary>Gaussian window with standard deviation 0.2 of the half length.</summary>
        public static ScaledWindow CreateGaussianWindow() { return new ScaledWindow(n => Window.Gauss(n, 0.2)); }
        /// <summary>Kaiser window with beta 3.</summary>
        public static ScaledWindow CreateKaiserWindow()
        {
            return new ScaledWindow(n =>
            {
                const double beta = 3;
                double[] w = new double[n];
                for (int i = 0; i < n; i++) { double r = 2.0 * i / (n - 1) - 1; w[i] = SpecialFunctions.BesselI0(beta * System.Math.Sqrt(1 - r * r)) / SpecialFunctions.BesselI0(beta); }
                return w;
            });
        }
        /// <summary>Dolph-Chebyshev window with 60 dB side lobes, built from its spectrum by an inverse FFT.</summary>
        public static ScaledWindow CreateDolphChebyshevWindow()
        {
            return new ScaledWindow(n =>
            {
                double beta = System.Math.Cosh(Trig.Acosh(System.Math.Pow(10, 60.0 / 20)) / (n - 1));
                Complex[] spectrum = new Complex[n];
                for (int k = 0; k < n; k++)
                {
                    double x = beta * System.Math.Cos(System.Math.PI * k / n);
                    double t = System.Math.Abs(x) <= 1 ? System.Math.Cos((n - 1) * System.Math.Acos(x)) : System.Math.Cosh((n - 1) * Trig.Acosh(System.Math.Abs(x))) * (x < 0 && (n - 1) % 2 == 1 ? -1 : 1);
                    // A phase shift of (n - 1) / 2 samples centres the window.
                    spectrum[k] = t * Complex.Exp(new Complex(0, -System.Math.PI * (n - 1) * k / n));
                }
                Fourier.Inverse(spectrum, FourierOptions.AsymmetricScaling);
                double[] w = spectrum.Select(c => c.Real).ToArray();
                double max = w.Max(v => System.Math.Abs(v));
                return w.Select(v => max > 0 ? System.Math.Abs(v) / max : 1).ToArray();
            });
        }
    }
}

namespace NationalInstruments.Analysis.SpectralMeasurements
{
    public enum SpectrumType { Power, Amplitude, Gain }
    public enum ScalingMode { Linear, DB, DBM }
    public enum DisplayUnits { VRms, VPeak, VRmsSquared, VPeakSquared, VRmsPerRootHz, VPeakPerRootHz, VRmsSquaredPerHz, VPeakSquaredPerHz }

    /// <summary>Single-sided spectra of real signals (n / 2 bins, RMS scaled) by FFT.</summary>
    public static class Measurements
    {
        static Complex[] Fft(double[] signal)
        {
            Complex[] x = signal.Select(v => new Complex(v, 0)).ToArray();
            Fourier.Forward(x, FourierOptions.AsymmetricScaling);
            return x;
        }

        /// <summary>RMS amplitude and phase (radians) per bin, and the bin width df = 1 / (n dt).</summary>
        public static void AmplitudePhaseSpectrum(double[] signal, bool unwrapPhase, double dt, out double[] amplitudeSpectrum, out double[] phaseSpectrum, out double df)
        {
            int n = signal.Length, half = n / 2;
            Complex[] x = Fft(signal);
            amplitudeSpectrum = new double[half];
            phaseSpectrum = new double[half];
            for (int k = 0; k < half; k++)
            {
                amplitudeSpectrum[k] = x[k].Magnitude / n * (k == 0 ? 1 : System.Math.Sqrt(2));
                phaseSpectrum[k] = x[k].Phase;
                if (unwrapPhase && k > 0)
                    while (System.Math.Abs(phaseSpectrum[k] - phaseSpectrum[k - 1]) > System.Math.PI) phaseSpectrum[k] -= System.Math.Sign(phaseSpectrum[k] - phaseSpectrum[k - 1]) * 2 * System.Math.PI;
            }
            df = n > 0 && dt > 0 ? 1 / (n * dt) : 0;
        }

        /// <summary>RMS power per bin (V rms squared), and the bin width.</summary>
        public static double[] AutoPowerSpectrum(double[] signal, double dt, out double df)
        {
            int n = signal.Length, half = n / 2;
            Complex[] x = Fft(signal);
            double[] p = new double[half];
            for (int k = 0; k < half; k++) { double m = x[k].Magnitude / n; p[k] = m * m * (k == 0 ? 1 : 2); }
            df = n > 0 && dt > 0 ? 1 / (n * dt) : 0;
            return p;
        }

        /// <summary>
        /// Converts a power, amplitude or gain spectrum to the display units (correcting the window's coherent gain, and
        /// its noise bandwidth for densities) and then to the scaling; the unit text is replaced by the result's unit.
        /// dBm is referred to 1 mW in 50 ohms.
        /// </summary>
        public static double[] SpectrumUnitConversion(double[] spectrum, SpectrumType spectrumType, ScalingMode scalingMode, DisplayUnits displayUnits,
                                                      double df, double coherentGain, double equivalentNoiseBandwidth, StringBuilder unit)
        {
            string base_unit = unit != null && unit.Length > 0 ? unit.ToString() : "V";
            double cg = coherentGain != 0 ? coherentGain : 1, bw = equivalentNoiseBandwidth * df;
            bool squared = displayUnits == DisplayUnits.VRmsSquared || displayUnits == DisplayUnits.VPeakSquared || displayUnits == DisplayUnits.VRmsSquaredPerHz || displayUnits == DisplayUnits.VPeakSquaredPerHz;
            bool peak = displayUnits == DisplayUnits.VPeak || displayUnits == DisplayUnits.VPeakSquared || displayUnits == DisplayUnits.VPeakPerRootHz || displayUnits == DisplayUnits.VPeakSquaredPerHz;
            bool density = displayUnits >= DisplayUnits.VRmsPerRootHz;
            double[] result = new double[spectrum.Length];
            for (int i = 0; i < spectrum.Length; i++)
            {
                double power = spectrumType == SpectrumType.Power ? spectrum[i] : spectrum[i] * spectrum[i];
                if (spectrumType != SpectrumType.Gain) power /= cg * cg;
                if (peak) power *= 2;
                if (density && bw > 0) power /= bw;
                double v = squared ? power : System.Math.Sqrt(power);
                if (scalingMode == ScalingMode.DB) v = 10 * System.Math.Log10(power);
                else if (scalingMode == ScalingMode.DBM) v = 10 * System.Math.Log10(power / 50 / 1e-3);
                result[i] = v;
            }
            if (unit != null)
            {
                string text = spectrumType == SpectrumType.Gain ? "" : base_unit + (peak ? "pk" : "rms") + (squared ? "^2" : "") + (density ? (squared ? "/Hz" : "/sqrt(Hz)") : "");
                unit.Clear();
                unit.Append(scalingMode == ScalingMode.DB ? "dB" : scalingMode == ScalingMode.DBM ? "dBm" : text);
            }
            return result;
        }
    }
}

namespace NationalInstruments.Analysis.Math
{
    /// <summary>Cubic splines: SplineInterpolant gives the second derivatives at the knots, SplineInterpolation evaluates.</summary>
    public static class CurveFit
    {
        /// <summary>
        /// Second derivatives of the cubic spline through (x, y). A boundary of 1e30 or more gives a natural end;
        /// otherwise it is the first derivative at that end.
        /// </summary>
        public static double[] SplineInterpolant(double[] x, double[] y, double initialBoundary, double finalBoundary)
        {
            bool natural_start = initialBoundary >= 0.99e30, natural_end = finalBoundary >= 0.99e30;
            CubicSpline spline = CubicSpline.InterpolateBoundaries(x, y,
                natural_start ? SplineBoundaryCondition.Natural : SplineBoundaryCondition.FirstDerivative, natural_start ? 0 : initialBoundary,
                natural_end ? SplineBoundaryCondition.Natural : SplineBoundaryCondition.FirstDerivative, natural_end ? 0 : finalBoundary);
            double[] d2 = new double[x.Length];
            for (int i = 0; i < x.Length; i++) d2[i] = spline.Differentiate2(x[i]);
            if (natural_start) d2[0] = 0;
            if (natural_end) d2[x.Length - 1] = 0;
            return d2;
        }

        /// <summary>The spline value at xValue from the knots and their second derivatives.</summary>
        public static double SplineInterpolation(double[] x, double[] y, double[] secondDerivatives, double xValue)
        {
            int lo = 0, hi = x.Length - 1;
            while (hi - lo > 1) { int k = (hi + lo) / 2; if (x[k] > xValue) hi = k; else lo = k; }
            double h = x[hi] - x[lo];
            if (h == 0) return y[lo];
            double a = (x[hi] - xValue) / h, b = (xValue - x[lo]) / h;
            return a * y[lo] + b * y[hi] + ((a * a * a - a) * secondDerivatives[lo] + (b * b * b - b) * secondDerivatives[hi]) * h * h / 6;
        }
    }
}
