using System;

namespace PeldeRen
{
	/// <summary>
	/// Class that helps to calibrate the resistance thermometers and convert ADC values to temperatures.
	/// </summary>
	public class TemperatureCalibration
	{
		/// <summary>
		/// Fixed scale that turns the base constants into the *1 constants: A1 and B1 multiply by
		/// it, and C1 divides by it.
		/// </summary>
		public static double alpha = 3.85; //The internationally accepted average value for the temperature coefficient of resistance 
		//of platinum.
		public static double R0 = 1000; //Nominal resistance of Pt thermometers. Should probably always be 1000 ohms.
		/// <summary>
		/// U5 is derived from this value at type initialisation, so changing U25 later at run time
		/// does not update U5.
		/// </summary>
		public static double U25 = 2520; //the electric potential that init was calibrated with in ADC units
		/// <summary>
		/// This is always twice U25, 5040 with the default value. A0 divides U25 by U5, so A0 is
		/// always 1/Rx whatever U25 is.
		/// </summary>
		public static double U5 = U25 * 2; //the electric potential that init was calibrated with in ADC units
		
		/// <summary>
		/// The different calibration resistors specified for each block configuration.
		/// </summary>
		public static readonly double[] Rxs = new[] { 1200.0, 1000, 1000 };
		/// <summary>
		/// The different gain factors of the operational amplifiers in the circuit specified for each block configuration.
		/// </summary>
		public static readonly double[] Gs = new[] { 11.0, 11, 3 };
		
		/// <summary>
		/// The different block configurations.
		/// Used to select which resistors and gain factors to use for the calculations.
		/// B1B2 uses the 1200 ohm resistor and gain of 11.
		/// B3PEME uses the 1000 ohm resistor and gain of 11.
		/// SE uses the 1000 ohm resistor and gain of 3.
		/// </summary>
		public enum BlockConfig { B1B2, B3PEME, SE };
		
		/// <summary>
		/// A simple struct for the calibration constants A, B and C in the equation R = 1/(A + B*U) + C.
		/// The A, B and C should always overwrite each other and be initialized at the same time so they should never
		/// be left as uninitialized, so a constructor setting all three is provided.
		/// </summary>
		public struct Parameters
		{
			/// <summary>
			/// These are the coefficients of R = 1/(a + b*u) + c, or of the temperature form after
			/// ABC1.
			/// </summary>
			public double a, b, c;
			///<summary>
			///Initializes the struct with the given values for A, B and C.
			///</summary>
			///<param name="a">The A parameter value of the struct.</param>
			///<param name="b">The B parameter value of the struct.</param>
			///<param name="c">The C parameter value of the struct.</param>
			public Parameters(double a, double b, double c)
			{
				this.a = a;
				this.b = b;
				this.c = c;
			}
			public override string ToString()
			{
				return a + " " + b + " " + c;
			}
		}
		
		/// <summary>
		/// A simple struct for the calibration constants A, B and C as ushort values.
		/// The equation then becomes R = A/(B + U*C/10000).
		/// The A, B and C should always overwrite each other and be initialized at the same time so they should never
		/// be left as uninitialized, so a constructor setting all three is provided.
		/// </summary>
		[Serializable]
		public struct UShortParameters
		{
			/// <summary>
			/// The values are scaled integers. Each must fit 0..65535 after rounding in A2, B2 and
			/// C2.
			/// </summary>
			public ushort a, b, c;
			
			///<summary>
			///Initializes the struct with the given values for A, B and C.
			///</summary>
			///<param name="a">The A parameter value of the struct.</param>
			///<param name="b">The B parameter value of the struct.</param>
			///<param name="c">The C parameter value of the struct.</param>
			public UShortParameters(ushort a, ushort b, ushort c)
			{
				this.a = a;
				this.b = b;
				this.c = c;
			}
			public override string ToString()
			{
				return a + " " + b + " " + c;
			}
		}
		
		/// <summary>
		/// Retruns the calibration constants to be used in the conversion equation R(U) for the given block.
		/// The RDC uses the R = 1/(A + B*U) + C equation.
		/// </summary>
		/// <param name="blockConfig">The block to get the values for.</param>
		/// <returns>ABC struct with the calibration constants</returns>
		public static Parameters ABC0(BlockConfig blockConfig)
		{
			// Example for B1B2: A = 1/1200 ≈ 4.1667e-4, B ≈ -1.5031e-8, C = -1200.
			return new Parameters(A0(blockConfig), B0(blockConfig), C0(blockConfig));
		}
		
		/// <summary>
		/// Returns the constant A to be used in the conversion equation R = 1/(A + B*U) + C, 
		/// where U is the ADC reading.
		/// </summary>
		/// <param name="blockConfig">The block for which the calibration constant is calculated.</param>
		/// <returns>The A</returns>
		public static double A0(BlockConfig blockConfig)
		{
			// U25/U5 is always 0.5, so this is 0.5/Rx. Example: 0.5/1200 ≈ 4.1667e-4 for B1B2.
			return (U25) / (U5 * Rxs[(int)blockConfig]);
		}
		
		/// <summary>
		/// Returns the constant B to be used in the conversion equation R = 1/(A + B*U) + C, 
		/// where U is the ADC reading.
		/// </summary>
		/// <param name="blockConfig">The block for which the calibration constant is calculated.</param>
		/// <returns>The B</returns>
		public static double B0(BlockConfig blockConfig)
		{
			// Example for B1B2: -1/(5040*1200*11) = -1/66528000 ≈ -1.5031e-8. Rxs and Gs are
			// indexed by the enum's ordinal, so the enum order must match the array order.
			return -1/(U5 * Rxs[(int)blockConfig] * Gs[(int)blockConfig]);
		}
		
		/// <summary>
		/// Returns the constant C to be used in the conversion equation R = 1/(A + B*U) + C, 
		/// where U is the ADC reading.
		/// </summary>
		/// <param name="blockConfig">The block for which the calibration constant is calculated.</param>
		/// <returns>The C</returns>
		public static double C0(BlockConfig blockConfig)
		{
			// With u = 0 the resistance is 1/A + C = 2*Rx - Rx = Rx. For B1B2 that gives 1200.
			return -Rxs[(int)blockConfig];
		}
		
		/// <summary>
		/// Retruns the calibration constants to be stored in the RDC Flash.
		/// The RDC uses the R = 1/(A + B*U) + C equation with ushort values A, B and C.
		/// </summary>
		/// <param name="ABC0">The Parameters to calculate the values for.</param>
		/// <returns>Parameters struct with the new calibration constants</returns>
		public static Parameters ABC1(Parameters ABC0)
		{
			// Each constant is converted independently, so the returned a, b and c still pair up
			// with the fields of the input.
			return new Parameters(A1(ABC0.a), B1(ABC0.b), C1(ABC0.c));
		}
		
		/// <summary>
		/// Returns the constant A to be stored in the RDC in the conversion equation R = 1/(A + B*U) + C, 
		/// where U is the ADC reading and R is the resistance. If using the short A, B and C constants the correct
		/// comparison form is R - 1/(A + B*U) = C. By using A1, B1 and C1 the conversion from resistance to temperature
		/// can be avoided.
		/// </summary>
		/// <param name="A0">The A calibration constant</param>
		/// <returns>The A1 constant</returns>
		public static double A1(double A0)
		{
			// Example: 4.1667e-4 * 3.85 ≈ 1.6042e-3.
			return A0 * alpha;
		}
		
		/// <summary>
		/// Returns the constant B to be stored in the RDC in the conversion equation R = 1/(A + B*U) + C, 
		/// where U is the ADC reading and R is the resistance. If using the short A, B and C constants the correct
		/// comparison form is R - 1/(A + B*U) = C. By using A1, B1 and C1 the conversion from resistance to temperature
		/// can be avoided.
		/// </summary>
		/// <param name="B0">The B calibration constant</param>
		/// <returns>The B1 constant</returns>
		public static double B1(double B0)
		{
			// Example: -1.5031e-8 * 3.85 ≈ -5.7870e-8.
			return B0 * alpha;
		}
		
		/// <summary>
		/// Returns the constant C to be stored in the RDC in the conversion equation R = 1/(A + B*U) + C, 
		/// where U is the ADC reading and R is the resistance. If using the short A, B and C constants the correct
		/// comparison form is R - 1/(A + B*U) = C. By using A1, B1 and C1 the conversion from resistance to temperature
		/// can be avoided.
		/// </summary>
		/// <param name="C0">The C calibration constant</param>
		/// <returns>The C1 constant</returns>
		public static double C1(double C0)
		{
			// Subtracts the nominal R0 before scaling. Example for B1B2: (-1200 - 1000)/3.85 ≈
			// -571.43.
			return (C0 - R0) / alpha;
		}
		
		/// <summary>
		/// Returns the calibration constants to be stored in the RDC in the conversion equation T(U) = 1/(A + B*U) + C.
		/// These A, B and C constants should programmed to the RDC as ushort, which truncates them to discrete values.
		/// This causes a delay in the target temperatures of a few up to tens of milliseconds though. For this reason,
		/// a further conversion function, A2(double), B2(double), C2(double), can be used to return their inverse values,
		/// which can then be programmed to the RDC.
		/// </summary>
		/// <param name="ABC1">The RDC constant A</param>
		/// <returns></returns>
		public static UShortParameters ABC2(Parameters ABC1)
		{
			// Worked chain for B1B2: the result is (6234, 17280, 5714).
			return new UShortParameters(A2(ABC1.a), B2(ABC1.b), C2(ABC1.c));
		}
		
		/// <summary>
		/// Returns the ushort A to be stored in the RDC in the conversion equation T(U) = 1/(A + B*U) + C.
		/// But if returning the function is used instead of the constant A, then
		/// the equation becomes R(U)*B - C*A = B*U.
		/// </summary>
		/// <param name="A1">The RDC constant A.</param>
		/// <returns>The new RDC constant A.</returns>
		public static ushort A2(double A1)
		{
			// Stores the scaled inverse. Example: 10/1.6042e-3 ≈ 6233.8, which rounds to 6234.
			return (ushort)Math.Round(10/A1);
		}
		
		/// <summary>
		/// Returns the ushort B to be stored in the RDC in the conversion equation T(U) = 1/(A + B*U) + C.
		/// But if returning the function is used instead of the constant B, then
		/// the equation becomes R(U)*B - C*A = B*U.
		/// </summary>
		/// <param name="B1">The RDC constant B.</param>
		/// <returns>The new RDC constant B.</returns>
		public static ushort B2(double B1)
		{
			// B1 is negative, so the negated inverse is positive. Example: -1/(-5.7870e-8*1000) ≈
			// 17280.
			return (ushort)Math.Round(-1/(B1*1000));
		}
		
		/// <summary>
		/// Returns the ushort C to be stored in the RDC in the conversion equation T(U) = 1/(A + B*U) + C.
		/// But if returning the function is used instead of the constant C, then
		/// the equation becomes R(U)*B - C*A = B*U.
		/// </summary>
		/// <param name="C1">The RDC constant C.</param>
		/// <returns>The new RDC constant C.</returns>
		public static ushort C2(double C1)
		{
			// C1 is negative, so the stored value is positive. Example: -10 * -571.43 ≈ 5714.
			return (ushort)Math.Round(-10*C1);
		}
		
		/// <summary>
		/// Returns the resistance value corresponding to the ADC reading u and the given RDC calibration constants. 
		/// </summary>
		/// <param name="abc0">The Parameters to use.</param>
		/// <param name="u">The ADC reading.</param>
		/// <returns>The resistance.</returns>
		public static double Resistance(Parameters abc0, double u)
		{
			// The denominator reaches zero at u = -a/b. Double division then yields infinity
			// rather than throwing.
			return 1/(abc0.a + abc0.b*u) + abc0.c;
		}
		
		/// <summary>
		/// Returns the resistance value corresponding to the ADC reading u and the given block config. 
		/// </summary>
		/// <param name="blockConfig">The BlockConfig to use.</param>
		/// <param name="u">The ADC reading.</param>
		/// <returns>The resistance.</returns>
		public static double Resistance(BlockConfig blockConfig, double u)
		{
			// The constants are recomputed on every call.
			return Resistance(ABC0(blockConfig), u);
		}
		
		/// <summary>
		/// Returns the temperature corresponding to the ADC reading u and the given RDC calibration constants. 
		/// </summary>
		/// <param name="abc1">The Parameters to use.</param>
		/// <param name="u">The ADC reading.</param>
		/// <returns>The new temperature.</returns>
		public static double Temperature(Parameters abc1, double u)
		{
			// Same equation as Resistance, but it expects the alpha-scaled constants from ABC1.
			return 1/(abc1.a + abc1.b*u) + abc1.c;
		}
		
		/// <summary>
		/// Undoes the scaling of A2, B2 and C2: 0.1*a stands in for 1/A1, 1000*b for -1/B1, and
		/// 0.1*c for -C1. The 10000.0 forces floating-point division on the ushort arithmetic.
		/// </summary>
		public static double Temperature(UShortParameters abc2, double u)
		{
			// The arithmetic is in double from the first 0.1, so no int range is at stake.
			return 0.1 * abc2.a * abc2.b/((10000 * abc2.b - abc2.a*u)/10000.0) - 0.1 * abc2.c;
		}

		/// <summary>
		/// Fits y = 1/(A + B*x) + C exactly through three (x, y) points. Extra points are rejected
		/// rather than averaged.
		/// </summary>
		public static Parameters SolveABC(double[] x, double[] y) {
			// Needs three pairs of measurements
   	        if (x.Length != 3 || y.Length != 3) {
   	            // Only the lengths are checked. Equal x values or equal y values make the
   	            // denominators zero and give infinity or NaN instead of an exception.
   	            throw new System.ArgumentException("Solving requires three measurement values.");
   	        }
			
			// Calculated with a little help from http://matrixcalc.org/vectors.html

            double[] solved = new double[3];
			double x0 = x[0];
			double x1 = x[1];
			double x2 = x[2];
			double y0 = y[0];
			double y1 = y[1];
			double y2 = y[2];
			double x0mx1 = x[0]-x[1];
			double x1mx2 = x[1]-x[2];
			double x0mx2 = x[0]-x[2];
			double y0my1 = y[0]-y[1];
			double y1my2 = y[1]-y[2];
			double y0my2 = y[0]-y[2];
			double y1my0 = y[1]-y[0];
			double y2my1 = y[2]-y[1];
			double y2my0 = y[2]-y[0];
			double y1py2 = y[1]+y[2];
			double x1sq = x[1]*x[1];
			double x2sq = x[2]*x[2];

            // A, B and C share one denominator: the product of all pairwise x and y differences.
            solved[0] = ( // A
			              x1*x2*(x2*y1my0 + x1*y0my2)*y1my2 
						  + x0*x0 *(x1*y1my0 + x2*y0my2)*y1my2 
						  + x0*( x1sq *y0my1*y0my2 + x2sq*y0my1*y0my2 - 2 *x1*x2*(y0*y0 + y1*y1 - y1*y2 + y2*y2 - y0*y1py2) )
				        ) / (x0mx1*x0mx2*x1mx2*y0my1*y0my2*y1my2); 
              
			// This common factor appears squared, so B always has the opposite sign to the shared
			// denominator.
			double x2ty1my0Px1ty0my2Px0ty2my1 = x2*y1my0 + x1*y0my2 + x0*y2my1;
			
              solved[1] = ( // B
                            -(  x2ty1my0Px1ty0my2Px0ty2my1  ) * (  x2ty1my0Px1ty0my2Px0ty2my1  )
			              ) / (x0mx1*x0mx2*x1mx2*y0my1*y0my2*y1my2); 
			
              // C uses its own denominator. It is zero when the three points make the weighted sum
              // vanish.
              solved[2] = ( // C
                            x0*y0*y1my2 + x1*y1*y2my0 + x2*y2*y0my1
                          ) / (x0*y1my2 + x1*y2my0 + x2*y0my1);

            return new Parameters(solved[0], solved[1], solved[2]);
        }
	}
}
