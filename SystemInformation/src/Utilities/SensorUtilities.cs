/*
 * Display helpers for sensor readings, keyed by Android SensorType. For a value at a given index
 * of a sensor event, they give a label, a section heading, a unit and a decimal count.
 * GetSensorValueFormatted combines the unit and the decimal count into the final text. Types
 * missing from a switch fall back to defaults: no unit, four decimals, "Values" as the section and
 * "[index]" as the label.
 */
using Android.Content;
using Android.Hardware;

using NorvoNex.Utilities;

namespace SystemInformation.Utilities
{
	public class SensorUtilities
	{
		/// <summary>
		/// Returns the unit with its leading space, or an empty string for unitless and unlisted
		/// types. For RotationVector only index 4 gets " rad"; a null index is treated as -1 and
		/// gets none.
		/// </summary>
		private static string GetSensorUnit( SensorType sensorType, int? index = null )
		{
			string unit = "";

			switch( sensorType )
			{
				case SensorType.Accelerometer:
				case SensorType.Gravity:
				case SensorType.LinearAcceleration:
				case SensorType.AccelerometerUncalibrated:
					unit = " m/s²";
				break;

				case SensorType.MagneticField:
				case SensorType.MagneticFieldUncalibrated:
					unit = " uT";
				break;

				case SensorType.Orientation:
					unit = "°";
				break;

				case SensorType.Gyroscope:
				case SensorType.GyroscopeUncalibrated:
					unit = " rad/s";
				break;

				case SensorType.Light:
					unit = " lx";
				break;

				case SensorType.Pressure:
					unit = " hPa";
				break;

				case SensorType.Temperature:
				case SensorType.AmbientTemperature:
					unit = " ℃";
				break;

				case SensorType.Proximity:
					unit = " cm";
				break;

				case SensorType.RelativeHumidity:
					unit = " %";
				break;

				case SensorType.RotationVector:
					if( ( index ?? -1 ) == 4 )
					{
						unit = " rad";
					}
				break;

				case SensorType.GeomagneticRotationVector:
				case SensorType.GameRotationVector:
				case SensorType.StepDetector:
				case SensorType.SignificantMotion:
				case SensorType.StationaryDetect:
				case SensorType.MotionDetect:
				case SensorType.LowLatencyOffbodyDetect:
				case SensorType.Pose6dof:
					unit = "";
				break;

				case SensorType.StepCounter:
					unit = " steps";
				break;

				case SensorType.HeartRate:
					unit = " bpm";
				break;

				// HeartBeat uses "%" with no leading space and pairs with the formatter's ×100
				// scaling, so a reading of 0.85 shows as "85.00%".
				case SensorType.HeartBeat:
					unit = "%";
				break;
			}

			return unit;
		}

		/// <summary>
		/// Starts from a bracketed index, so types or indexes without a name keep it: Light index 0
		/// gives "[0]" and Accelerometer index 6 gives "[6]".
		/// </summary>
		public static string GetSensorValueIndexName( SensorType sensorType, int index )
		{
			string name = "["+ index +"]";

			switch( sensorType )
			{
				case SensorType.Accelerometer :
				case SensorType.MagneticField :
				case SensorType.Gyroscope     :
				case SensorType.Gravity
				:

				case SensorType.AccelerometerUncalibrated:
				case SensorType.MagneticFieldUncalibrated:
				case SensorType.GyroscopeUncalibrated:
				case SensorType.LinearAcceleration
				:
					switch( index )
					{
						case 0 : case 3 :
							name = "X";
						break;
						case 1 : case 4 :
							name = "Y";
						break;
						case 2 : case 5 :
							name = "Z";
						break;
					}
				break;

				case SensorType.Orientation :
					switch( index )
					{
						case 0 : name = "Azimuth"; break;
						case 1 : name = "Pitch";   break;
						case 2 : name = "Roll";    break;
					}
				break;

				case SensorType.HeartBeat :
					name = "Confidence";
				break;

				case SensorType.Pose6dof :
					// Splits the fifteen values into groups: indexes 0-3 and 7-10 end in Cos, 4-6
					// and 11-13 are plain X, Y, Z triples, and 14 is the sequence number.
					switch( index )
					{
						case 0: case 4: case 7: case 11:
							name = "X";
						break;
						case 1: case 5: case 8: case 12:
							name = "Y";
						break;
						case 2: case 6: case 9: case 13:
							name = "Z";
						break;
						case 3: case 10:
							name = "Cos";
						break;
						case 14:
							name = "Sequence";
						break;
					}
				break;

				case SensorType.Pressure:
					name = "Pressure";
				break;

				case SensorType.Temperature:
				case SensorType.AmbientTemperature:
					name = "Temperature";
				break;

				case SensorType.HeartRate:
					name = "Rate";
				break;

				case SensorType.StepCounter:
					name = "Count";
				break;

				case SensorType.RelativeHumidity:
					name = "Humidity";
				break;

				case SensorType.GeomagneticRotationVector :
				case SensorType.RotationVector           :
				case SensorType.GameRotationVector       :
					switch( index )
					{
						case 0:
							name = "X";
						break;
						case 1:
							name = "Y";
						break;
						case 2:
							name = "Z";
						break;
						case 3:
							name = "Cos";
						break;
						case 4:
							name = "Accuracy";
						break;
					}
				break;

				case SensorType.StepDetector:
					name = "Stepping";
				break;

				case SensorType.StationaryDetect:
					name = "Stationary";
				break;

				case SensorType.MotionDetect:
				case SensorType.LowLatencyOffbodyDetect:
					name = "Moving";
				break;

				case SensorType.SignificantMotion:
					name = "Significant motion";
				break;
			}

			return name;
		}

		/// <summary>
		/// Index matters only for the uncalibrated accelerometer, the uncalibrated magnetic field
		/// and both gyroscope types. For these, index 3 and up switches to the bias or drift
		/// heading, so Gyroscope index 4 gives "Drift".
		/// </summary>
		public static string GetSensorValueSectionName( SensorType sensorType, int index )
		{
			string name = "Values";

			switch( sensorType )
			{
				case SensorType.Accelerometer:
					name = "Acceleration";
				break;

				case SensorType.Gravity:
					name = "Gravity";
				break;

				case SensorType.LinearAcceleration:
					name = "Linear acceleration";
				break;

				case SensorType.AccelerometerUncalibrated:
					name = index >= 3 ? "Estimated bias" : "Measured acceleration";
				break;

				case SensorType.MagneticField:
					name = "Geomagnetic field";
				break;

				case SensorType.MagneticFieldUncalibrated:
					name = index >= 3 ? "Iron bias estimation" : "Geomagnetic field";
				break;

				case SensorType.Orientation:
					name = "Orientation";
				break;

				case SensorType.Gyroscope :
				case SensorType.GyroscopeUncalibrated :
					name = index >= 3 ? "Drift" : "Rotation rate";
				break;

				case SensorType.Temperature :
				case SensorType.AmbientTemperature :
					name = "Temperature";
				break;

				case SensorType.Proximity :
					name = "Distance";
				break;

				case SensorType.StepCounter :
					name = "Step counter";
				break;

				case SensorType.HeartRate :
					name = "Heart rate";
				break;

				case SensorType.HeartBeat :
					name = "Heart beat";
				break;

				case SensorType.GeomagneticRotationVector :
				case SensorType.RotationVector :
				case SensorType.GameRotationVector :
					name = "Rotation";
				break;

				case SensorType.RelativeHumidity :
					name = "Humidity";
				break;

				case SensorType.Light :
					name = "Light";
				break;

				case SensorType.Pressure:
					name = "Pressure";
				break;

				case SensorType.StepDetector:
					name = "Step detection";
				break;

				case SensorType.StationaryDetect:
					name = "Stationary detection";
				break;

				case SensorType.MotionDetect:
					name = "Motion detection";
				break;

				case SensorType.LowLatencyOffbodyDetect:
					name = "Off body detection";
				break;

				case SensorType.SignificantMotion:
					name = "Motion";
				break;
			}

			return name;
		}

		/// <summary>
		/// Only the 0- and 2-decimal groups differ from the starting value; the explicit 4-decimal
		/// list and types in neither group both end with 4.
		/// </summary>
		private static int GetSensorUnitDecimals( SensorType sensorType, int? index = null )
		{
			int decimals = 4;

			switch( sensorType )
			{
				case SensorType.StepCounter             :
				case SensorType.StepDetector            :
				case SensorType.StationaryDetect        :
				case SensorType.MotionDetect            :
				case SensorType.LowLatencyOffbodyDetect :
					decimals = 0;
				break;

				case SensorType.HeartBeat               :
				case SensorType.Orientation             :
					decimals = 2;
				break;

				case SensorType.Accelerometer               :
				case SensorType.AccelerometerUncalibrated   :
				case SensorType.MagneticField               :
				case SensorType.Gyroscope                   :
				case SensorType.Light                       :
				case SensorType.Pressure                    :
				case SensorType.Temperature                 :
				case SensorType.AmbientTemperature          :
				case SensorType.Proximity                   :
				case SensorType.Gravity                     :
				case SensorType.LinearAcceleration          :
				case SensorType.RotationVector              :
				case SensorType.RelativeHumidity            :
				case SensorType.MagneticFieldUncalibrated   :
				case SensorType.GameRotationVector          :
				case SensorType.GyroscopeUncalibrated       :
				case SensorType.SignificantMotion           :
				case SensorType.GeomagneticRotationVector   :
				case SensorType.HeartRate                   :
				case SensorType.Pose6dof                    :
					decimals = 4;
				break;
			}

			return decimals;
		}

		/// <summary>
		/// Formats value with the type's decimals and unit in the current culture's number format,
		/// so Light 12.5 gives "12.5000 lx". When maxOrResolution is true, HeartBeat and the
		/// detector types keep this numeric form, so a maximum range or resolution is neither
		/// scaled nor turned into Yes or No.
		/// </summary>
		public static string GetSensorValueFormatted( SensorType sensorType, int? index, float value, bool maxOrResolution )
		{
			var unit = GetSensorUnit( sensorType, index );
			var decimals = GetSensorUnitDecimals( sensorType, index );
			var v = value.ToString( "f" + decimals ) + unit;

			switch( sensorType )
			{
				case SensorType.HeartBeat:
					if( !maxOrResolution )
					{
						// A HeartBeat reading of 0.85 becomes 85 and then "85.00%" with its two
						// decimals.
						v = ( value * 100f ).ToString( "f" + decimals ) + unit;
					}
				break;

				case SensorType.SignificantMotion:
				case SensorType.StepDetector:
				case SensorType.StationaryDetect:
				case SensorType.MotionDetect:
				case SensorType.LowLatencyOffbodyDetect:
					if( !maxOrResolution )
					{
						// A detector value of 1 or more reads "Yes"; anything below 1 reads "No".
						v = value >= 1d ? "Yes" : "No";
					}
				break;

				case SensorType.Temperature:
				case SensorType.AmbientTemperature:
					// Temperature ignores maxOrResolution and always follows the Celsius figure
					// with the Fahrenheit one from TemperatureUtilities.
					v = value.ToString( "f" + decimals ) + unit + " / " + TemperatureUtilities.CelsiusToFahrenheit( value ).ToString( "f" + decimals ) + " ℉";
				break;
			}

			return v;
		}

		/// <summary>
		/// True for four event-style detector types only; LowLatencyOffbodyDetect and every other
		/// type return false.
		/// </summary>
		public static bool IsPossiblyEmptyValuesSensor( SensorType sensorType )
		{
			switch( sensorType )
			{
				case SensorType.StepDetector:
				case SensorType.StationaryDetect:
				case SensorType.MotionDetect:
				case SensorType.SignificantMotion:
					return true;
			}

			return false;
		}
	}
}
