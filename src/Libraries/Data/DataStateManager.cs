using System;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data
{
    /// <summary>
    /// Provides global state manager for all data types.
    /// </summary>
    public static class DataStateManager
    {
        #region Fields

        /// <summary>
        /// These fields are static and shared by every caller in the process. Changing an order
        /// shifts how every later conversion reads its stored values.
        /// </summary>
        private static OrderType _lengthOrder;
        private static double _tolerance;
        private static int _precisionDigits;
        private static OrderType _timeOrder;
        private static OrderType _weightOrder;

        #endregion Fields

        #region Constructors

        static DataStateManager()
        {
            // The defaults are a tolerance of 0.0001, four precision digits, and no prefix for
            // length, time and mass until they are set.
            _tolerance = 0.0001;
            _precisionDigits = 4;
            _lengthOrder = OrderType.None;
            _timeOrder = OrderType.None;
            _weightOrder = OrderType.None;
        }

        #endregion Constructors

        #region Methods
        /// <summary>
        /// Converts the input value from state unit value to specified state value in state.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="unitType"></param>
        /// <param name="orderType"></param>
        /// <returns></returns>
        public static double ConvertFromStateUnit(double source, UnitType unitType, OrderType orderType)
        {
            // If the unit type is Unknown, none of the cases match and the source order stays
            // None. The value is then treated as unprefixed.
            OrderType srcType = OrderType.None;

            switch (unitType)
            {
                case UnitType.Length:
                    srcType = LengthOrder;
                    break;

                case UnitType.Time:
                    srcType = TimeOrder;
                    break;

                case UnitType.Weight:
                    srcType = WeightOrder;
                    break;
            }

            // The arguments run from the state order to the requested order, so a value held in
            // Micro with Milli requested is divided by 1000.
            return ConvertUnit(source, srcType, orderType);
        }

        /// <summary>
        /// Converts the input vector from state unit value to specified state value in state.
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="unitType"></param>
        /// <param name="orderType"></param>
        /// <returns></returns>
        public static Vector3d ConvertFromStateUnit(Vector3d vector, UnitType unitType, OrderType orderType)
        {
            OrderType srcType = OrderType.None;

            switch (unitType)
            {
                case UnitType.Length:
                    srcType = LengthOrder;
                    break;

                case UnitType.Time:
                    srcType = TimeOrder;
                    break;

                case UnitType.Weight:
                    srcType = WeightOrder;
                    break;
            }

            // The conversion writes into the vector passed in, and a new Vector3d is built from
            // the converted components.
            vector.X = ConvertUnit(vector.X, srcType, orderType);
            vector.Y = ConvertUnit(vector.Y, srcType, orderType);
            vector.Z = ConvertUnit(vector.Z, srcType, orderType);

            return new Vector3d(vector.X, vector.Y, vector.Z);
        }

        /// <summary>
        /// Converts the input value from specified state to state unit value in state.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="unitType"></param>
        /// <param name="orderType"></param>
        /// <returns></returns>
        public static double ConvertToStateUnit(double source, UnitType unitType, OrderType orderType)
        {
            OrderType dstType = OrderType.None;

            switch (unitType)
            {
                case UnitType.Length:
                    dstType = LengthOrder;
                    break;

                case UnitType.Time:
                    dstType = TimeOrder;
                    break;

                case UnitType.Weight:
                    dstType = WeightOrder;
                    break;
            }

            // The arguments run from the caller's order to the state order, so a value given in
            // Milli with a state LengthOrder of Micro is multiplied by 1000.
            return ConvertUnit(source, orderType, dstType);
        }

        /// <summary>
        /// Converts the input vector from specified state to state unit value in state.
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="unitType"></param>
        /// <param name="orderType"></param>
        /// <returns></returns>
        public static Vector3d ConvertToStateUnit(Vector3d vector, UnitType unitType, OrderType orderType)
        {
            OrderType dstType = OrderType.None;

            switch (unitType)
            {
                case UnitType.Length:
                    dstType = LengthOrder;
                    break;

                case UnitType.Time:
                    dstType = TimeOrder;
                    break;

                case UnitType.Weight:
                    dstType = WeightOrder;
                    break;
            }

            // The source order is the caller's order and the destination is the state order here,
            // which is the reverse of ConvertFromStateUnit.
            vector.X = ConvertUnit(vector.X, orderType, dstType);
            vector.Y = ConvertUnit(vector.Y, orderType, dstType);
            vector.Z = ConvertUnit(vector.Z, orderType, dstType);

            return new Vector3d(vector.X, vector.Y, vector.Z);
        }

        /// <summary>
        /// Converts the source value with multiplying greater than zero power or 
        /// dividing less than zero power.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="unitType"></param>
        /// <param name="orderType"></param>
        /// <param name="power"></param>
        /// <returns></returns>
        public static double ConvertFromStateUnit(double source, UnitType unitType, OrderType orderType, int power)
        {
            // A power of zero falls through both branches and returns the source unchanged.
            if (power > 0)
            {
                // Each pass applies one full prefix shift, so a power of 3 for Milli to Micro
                // multiplies by 1000 three times, giving 1e9. This is the scaling of a volume.
                for (int i = 0; i < power; i++)
                {
                    source = ConvertFromStateUnit(source, unitType, orderType);
                }
            }
            else if (power < 0)
            {
                // A negative power runs the inverse conversion |power| times. A power of -2 for
                // length therefore divides twice, which is how an area-like quantity such as
                // per-square-length is scaled.
                power = -power;

                for (int i = 0; i < power; i++)
                {
                    source = ConvertToStateUnit(source, unitType, orderType);
                }
            }

            return source;
        }

        /// <summary>
        /// Converts the length and mass value using various length order and mass order value.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="lengthOrder"></param>
        /// <param name="weightOrder"></param>
        /// <param name="lengthPower"></param>
        /// <param name="weightPower"></param>
        /// <returns></returns>
        public static double ConvertFromStateUnit(double source, OrderType lengthOrder, OrderType weightOrder, int lengthPower, int weightPower)
        {
            // Length is applied before weight, but each step only multiplies or divides by powers
            // of ten, so the order changes the result only by floating-point rounding.
            source = ConvertFromStateUnit(source, UnitType.Length, lengthOrder, lengthPower);
            source = ConvertFromStateUnit(source, UnitType.Weight, weightOrder, weightPower);

            return source;
        }

        /// <summary>
        /// Converts the length, time, and mass value using various length order, time order, and mass order value.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="lengthOrder"></param>
        /// <param name="weightOrder"></param>
        /// <param name="timeOrder"></param>
        /// <param name="lengthPower"></param>
        /// <param name="weightPower"></param>
        /// <param name="timePower"></param>
        /// <returns></returns>
        public static double ConvertFromStateUnit(double source, OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder, int lengthPower, int weightPower, int timePower)
        {
            source = ConvertFromStateUnit(source, UnitType.Length, lengthOrder, lengthPower);
            source = ConvertFromStateUnit(source, UnitType.Weight, weightOrder, weightPower);
            source = ConvertFromStateUnit(source, UnitType.Time, timeOrder, timePower);

            return source;
        }

        /// <summary>
        /// Converts the source value with multiplying greater than zero power or 
        /// dividing less than zero power.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="unitType"></param>
        /// <param name="orderType"></param>
        /// <param name="power"></param>
        /// <returns></returns>
        public static double ConvertToStateUnit(double source, UnitType unitType, OrderType orderType, int power)
        {
            // Converting to the state unit with a given power is the same as converting from it
            // with the negated power, so both directions share one loop.
            return ConvertFromStateUnit(source, unitType, orderType, -power);
        }

        /// <summary>
        /// Converts the length and mass value using various length order and mass order value.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="lengthOrder"></param>
        /// <param name="weightOrder"></param>
        /// <param name="lengthPower"></param>
        /// <param name="weightPower"></param>
        /// <returns></returns>
        public static double ConvertToStateUnit(double source, OrderType lengthOrder, OrderType weightOrder, int lengthPower, int weightPower)
        {
            source = ConvertToStateUnit(source, UnitType.Length, lengthOrder, lengthPower);
            source = ConvertToStateUnit(source, UnitType.Weight, weightOrder, weightPower);

            return source;
        }

        /// <summary>
        /// Converts the length, time, and mass value using various length order, time order, and mass order value.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="lengthOrder"></param>
        /// <param name="weightOrder"></param>
        /// <param name="timeOrder"></param>
        /// <param name="lengthPower"></param>
        /// <param name="weightPower"></param>
        /// <param name="timePower"></param>
        /// <returns></returns>
        public static double ConvertToStateUnit(double source, OrderType lengthOrder, OrderType weightOrder, OrderType timeOrder, int lengthPower, int weightPower, int timePower)
        {
            source = ConvertToStateUnit(source, UnitType.Length, lengthOrder, lengthPower);
            source = ConvertToStateUnit(source, UnitType.Weight, weightOrder, weightPower);
            source = ConvertToStateUnit(source, UnitType.Time, timeOrder, timePower);

            return source;
        }

        /// <summary>
        /// Converts the input value from source order unit to destination order unit.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="srcOrderType"></param>
        /// <param name="dstOrderType"></param>
        /// <returns></returns>
        public static double ConvertUnit(double source, OrderType srcOrderType, OrderType dstOrderType)
        {
            // Returning early for equal orders leaves the value untouched, so no multiply or
            // divide by 1 can change it.
            if (srcOrderType == dstOrderType)
            {
                return source;
            }

            int srcVal = ToOrderValue(srcOrderType);
            int dstVal = ToOrderValue(dstOrderType);

            // power = srcVal - dstVal is the number of decimal places to shift. Kilo (3) to Milli
            // (-3) gives 6, so 2.5 becomes 2500000; Milli to Kilo gives -6, so 2.5 becomes
            // 0.0000025.
            int power = srcVal - dstVal;
            int abPower = Math.Abs(power);

            // The multiplier is built by repeated multiplication by ten rather than Math.Pow, so
            // it stays an exact power of ten up to the 48 steps between Yotta and Yocto.
            double multiplier = 1;
            for (int i = 0; i < abPower; i++)
            {
                multiplier *= 10;
            }

            if (power > 0)
            {
                source *= multiplier;
            }
            else
            {
                source /= multiplier;
            }

            return source;
        }

        /// <summary>
        /// Converts the source value with multiplying greater than zero power or 
        /// dividing less than zero power.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="srcOrderType"></param>
        /// <param name="dstOrderType"></param>
        /// <param name="power"></param>
        /// <returns></returns>
        public static double ConvertUnit(double source, OrderType srcOrderType, OrderType dstOrderType, int power)
        {
            // This repeats the same two-order conversion |power| times, so a power of 2 from Kilo
            // to None multiplies by 1e6.
            if (power > 0)
            {
                for (int i = 0; i < power; i++)
                {
                    source = ConvertUnit(source, srcOrderType, dstOrderType);
                }
            }
            else if (power < 0)
            {
                power = -power;

                for (int i = 0; i < power; i++)
                {
                    // With a negative power the source and destination orders are swapped, so each
                    // pass undoes one forward conversion.
                    source = ConvertUnit(source, dstOrderType, srcOrderType);
                }
            }

            return source;
        }

        /// <summary>
        /// Converts the order type to the order string.
        /// </summary>
        /// <param name="orderType"></param>
        /// <returns></returns>
        public static string ToOrderString(OrderType orderType)
        {
            // Deca is the only prefix with a two-character symbol, and None yields an empty
            // string, so callers cannot assume the symbol has exactly one character.
            switch (orderType)
            {
                case OrderType.Yotta:
                    return "Y";

                case OrderType.Zetta:
                    return "Z";

                case OrderType.Exa:
                    return "E";

                case OrderType.Peta:
                    return "P";

                case OrderType.Tera:
                    return "T";

                case OrderType.Giga:
                    return "G";

                case OrderType.Mega:
                    return "M";

                case OrderType.Kilo:
                    return "k";

                case OrderType.Hecto:
                    return "h";

                case OrderType.Deca:
                    return "da";

                case OrderType.None:
                    return string.Empty;

                case OrderType.Deci:
                    return "d";

                case OrderType.Centi:
                    return "c";

                case OrderType.Milli:
                    return "m";

                case OrderType.Micro:
                    // This is the Greek letter mu, not the Latin u, so any matching against it
                    // must use the same character.
                    return "μ";

                case OrderType.Nano:
                    return "n";

                case OrderType.Pico:
                    return "p";

                case OrderType.Femto:
                    return "f";

                case OrderType.Ato:
                    return "a";

                case OrderType.Zepto:
                    return "z";

                case OrderType.Yocto:
                    return "y";

                // Any OrderType value outside the named members gives an empty symbol, the same as
                // None.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Converts the order type to the order value.
        /// </summary>
        /// <param name="orderType"></param>
        /// <returns></returns>
        public static int ToOrderValue(OrderType orderType)
        {
            // These are the base-ten exponents of each prefix. Only their differences matter to
            // ConvertUnit, so None must stay at 0 for unprefixed values to pass through unchanged.
            switch (orderType)
            {
                case OrderType.Yotta:
                    return 24;

                case OrderType.Zetta:
                    return 21;

                case OrderType.Exa:
                    return 18;

                case OrderType.Peta:
                    return 15;

                case OrderType.Tera:
                    return 12;

                case OrderType.Giga:
                    return 9;

                case OrderType.Mega:
                    return 6;

                case OrderType.Kilo:
                    return 3;

                case OrderType.Hecto:
                    return 2;

                case OrderType.Deca:
                    return 1;

                case OrderType.None:
                    return 0;

                case OrderType.Deci:
                    return -1;

                case OrderType.Centi:
                    return -2;

                case OrderType.Milli:
                    return -3;

                case OrderType.Micro:
                    return -6;

                case OrderType.Nano:
                    return -9;

                case OrderType.Pico:
                    return -12;

                case OrderType.Femto:
                    return -15;

                case OrderType.Ato:
                    return -18;

                case OrderType.Zepto:
                    return -21;

                case OrderType.Yocto:
                    return -24;

                // Any OrderType value outside the named members maps to exponent 0, the same as
                // None.
                default:
                    return 0;
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets or sets the precision digits.
        /// </summary>
        public static int NumberOfPrecisionDigits
        {
            get { return _precisionDigits; }
            set
            {
                // Zero and negative digit counts are ignored without error, and the previous value
                // is kept.
                if (value > 0)
                {
                    _precisionDigits = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the length order state.
        /// </summary>
        public static OrderType LengthOrder
        {
            get { return _lengthOrder; }
            set
            {
                _lengthOrder = value;
            }
        }

        /// <summary>
        /// Gets or sets the time order state.
        /// </summary>
        public static OrderType TimeOrder
        {
            get { return _timeOrder; }
            set
            {
                _timeOrder = value;
            }
        }

        /// <summary>
        /// Gets or sets the tolerance state.
        /// </summary>
        public static double Tolerance
        {
            get { return _tolerance; }
            set
            {
                // Any tolerance below double.Epsilon, including zero and every negative value, is
                // ignored, so the stored tolerance always stays positive.
                if (value < double.Epsilon)
                {
                    return;
                }

                _tolerance = value;
            }
        }

        /// <summary>
        /// Gets or sets the mass order state.
        /// </summary>
        public static OrderType WeightOrder
        {
            get { return _weightOrder; }
            set
            {
                _weightOrder = value;
            }
        }

        #endregion Properties
    }
}
