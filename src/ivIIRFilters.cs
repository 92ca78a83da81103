/*
 * Wraps an IIR filter object that is created once in the constructor and never replaced, since
 * Wrapper has no setter. Settings such as Order, Type, Response, the frequencies and Ripple pass
 * straight to it, and Compute runs the wrapper's own computation and returns its Int32 result
 * unchanged.
 */
using System;

namespace ivF1
{
	public class ivIIRFilters
	{
		// Members
		//========
		protected WivF1.WivIIRFilters m_wrapper;

		// Object Management 
		//===================
		public WivF1.WivIIRFilters Wrapper
		{
			get { return m_wrapper; }
		}
		
		public int Points
		{
			get { return m_wrapper.Points;			}
			set { m_wrapper.Points = value;			}
		}
		
		/// <summary>
		/// Amplitude, Phase and Coefficients are read-only here and return the wrapper's arrays as
		/// it gives them; this class checks none of the values it passes through.
		/// </summary>
		public float[] Amplitude
		{
			get { return m_wrapper.Amplitude;		}
		}
		
		public float[] Phase
		{
			get { return m_wrapper.Phase;			}
		}
		
		public int[] Coefficients
		{
			get { return m_wrapper.Coefficients;    }
		}
		
		public int Order
		{
			get { return m_wrapper.Order;				}
			set { m_wrapper.Order = value;	}
		}

		public WivF1.WivIIRFilters.WFILTER_TYPES Type
		{
			get { return m_wrapper.Type;				}
			set { m_wrapper.Type = value;	}
		}

		public WivF1.WivIIRFilters.WRESPONSE_TYPES Response
		{
			get { return m_wrapper.Response;				}
			set { m_wrapper.Response = value;	}
		}

		public float SamplingFrequency
		{
			get { return m_wrapper.SamplingFrequency;				}
			set { m_wrapper.SamplingFrequency = value;	}
		}

		public float UpperFrequency
		{
			get { return m_wrapper.UpperFrequency;				}
			set { m_wrapper.UpperFrequency = value;	}
		}

		public float LowerFrequency
		{
			get { return m_wrapper.LowerFrequency;				}
			set { m_wrapper.LowerFrequency = value;	}
		}

		public float Ripple
		{
			get { return m_wrapper.Ripple;				}
			set { m_wrapper.Ripple = value;	}
		}

		// Methods
		//========
		public Int32 Compute()
		{
			return  m_wrapper.Compute();
		}

		public ivIIRFilters()
		{
			m_wrapper = new WivF1.WivIIRFilters();
		}
	}
}
