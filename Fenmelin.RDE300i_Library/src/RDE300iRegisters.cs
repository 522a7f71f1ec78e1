/*
 * Defines the static Modbus register map for an RDE300i leader and the units behind it. The
 * RegisterAddress enum gives each value a numeric address. Registers pairs those addresses with
 * display labels, and readonly lists group them into the sets read together: per-unit
 * measurements, configuration, device information, calibration and event logs. Addresses fall in
 * 1000-wide blocks for the leader (1001), followers 1 to 8 (2001 to 9001), two Mars units (10001,
 * 11001), four RC22 units (12001 to 15001) and the cell wash (16001); settings, calibration,
 * status and info addresses start at 50001. Most values sit on odd addresses two apart, and later
 * enum members alias existing addresses under the names other code reads. Everything is built by
 * static field initializers from enum constants, so no call has to come first.
 */
using Fenmelin.Modbus;
using System.Collections.Generic;

namespace Fenmelin.RDE300i_Library
{
    /// <summary>
    /// Has only static members, so nothing here needs an instance. Registers is a plain static
    /// field that any caller may replace. The grouping lists are readonly, but readonly fixes only
    /// the field's reference: the List contents stay open to Add, Remove or element assignment by
    /// any caller. Every entry depends on the RegisterAddress constants below, so changing an enum
    /// value moves the matching Registers row and every list that names it.
    /// </summary>
    public class RDE300iRegisters : ModbusRegisters
    {
        /// <summary>
        /// collection of modbus registers
        /// </summary>
        public static List<ModbusRegister> Registers = new List<ModbusRegister>()
        {
            new ModbusRegister("IV Trigger "                                                     , (int)RegisterAddress.IvTrigger                        ),
            new ModbusRegister("Status"                                                          , (int)RegisterAddress.Status_Me                        ),
            new ModbusRegister("Event Code"                                                      , (int)RegisterAddress.EventCode_Me                     ),
            new ModbusRegister("P.I Pmax"                                                        , (int)RegisterAddress.PerfIdxPmax_Me                   ),
            new ModbusRegister("P.I Isc"                                                         , (int)RegisterAddress.PerfIdxIsc_Me                    ),
            new ModbusRegister("P.I Pmax Avg"                                                    , (int)RegisterAddress.PerfIdxPmaxAvg_Me                ),
            new ModbusRegister("P.I Isc Avg"                                                     , (int)RegisterAddress.PerfIdxIscAvg_Me                 ),

            new ModbusRegister("Module Current (A)" 	                                         , (int)RegisterAddress.ModCurrent_Me                    ),
            new ModbusRegister("Module Voltage (V)"	                                             , (int)RegisterAddress.ModVoltage_Me                    ),
            new ModbusRegister("Output Current (A)" 	                                         , (int)RegisterAddress.OutputCurrent_Me                 ),
            new ModbusRegister("Output Voltage (V)" 	                                         , (int)RegisterAddress.OutputVoltage_Me                 ),
            new ModbusRegister("Module Temperature (°C)"                                         , (int)RegisterAddress.ModTemp_Me                       ),
            new ModbusRegister("Module Temperature RTD (°C)"                                     , (int)RegisterAddress.ModTempRtd_Me                    ),
            new ModbusRegister("Module Temperature VOC (°C)"                                     , (int)RegisterAddress.ModTempVoc_Me                    ),
            new ModbusRegister("Module Pmax (W)"                                                 , (int)RegisterAddress.ModPmax_Me                       ),
            new ModbusRegister("Module Imp (A)"                                                  , (int)RegisterAddress.ModImp_Me                        ),
            new ModbusRegister("Module Vmp (V)"                                                  , (int)RegisterAddress.ModVmp_Me                        ),
            new ModbusRegister("Module Isc (A)"                                                  , (int)RegisterAddress.ModIsc_Me                        ),
            new ModbusRegister("Module Voc (V)"                                                  , (int)RegisterAddress.ModVoc_Me                        ),
            new ModbusRegister("Module Irradiance (W/m²)"                                        , (int)RegisterAddress.ModIrrandiance_Me                ),
            new ModbusRegister("Front Irradiance (W/m²)"                                         , (int)RegisterAddress.FrntIrradiance_Uncorr_Me         ),
            new ModbusRegister("Front Irradiance Corrected (W/m²)"                               , (int)RegisterAddress.FrntIrradiance_Corr_Me           ),
            new ModbusRegister("Rear Irradiance (W/m²)"                                          , (int)RegisterAddress.RearIrradiance_Uncorr_Me         ),
            new ModbusRegister("Rear Irradiance Corrected (W/m²)"                                , (int)RegisterAddress.RearIrradiance_Corr_Me           ),
            new ModbusRegister("Total Effective Irradiance (W/m²)"                               , (int)RegisterAddress.TotalEffectiveIrradiance_Me      ),
            new ModbusRegister("Cumulative Irradiance (Whr/m^2)"                                 , (int)RegisterAddress.CumulativeIrradiance_Me          ),
            new ModbusRegister("Shunt Resistance (Ω)"                                            , (int)RegisterAddress.Rshunt_Me                        ),
            new ModbusRegister("Series Resistance (Ω)"                                           , (int)RegisterAddress.Rseries_Me                       ),
            new ModbusRegister("Sweep I.D"                                                       , (int)RegisterAddress.Sweep_ID_Me                      ),
                               
            new ModbusRegister("IV Curve V pt 1"                                                 , (int)RegisterAddress.IvCurveVoltages_1                ),
            new ModbusRegister("IV Curve V pt 2"                                                 , (int)RegisterAddress.IvCurveVoltages_2                ),
            new ModbusRegister("IV Curve V pt 3"                                                 , (int)RegisterAddress.IvCurveVoltages_3                ),
            new ModbusRegister("IV Curve V pt 4"                                                 , (int)RegisterAddress.IvCurveVoltages_4                ),
            new ModbusRegister("IV Curve V pt 5"                                                 , (int)RegisterAddress.IvCurveVoltages_5                ),
            new ModbusRegister("IV Curve V pt 6"                                                 , (int)RegisterAddress.IvCurveVoltages_6                ),
            new ModbusRegister("IV Curve V pt 7"                                                 , (int)RegisterAddress.IvCurveVoltages_7                ),
            new ModbusRegister("IV Curve V pt 8"                                                 , (int)RegisterAddress.IvCurveVoltages_8                ),
            new ModbusRegister("IV Curve V pt 9"                                                 , (int)RegisterAddress.IvCurveVoltages_9                ),
            new ModbusRegister("IV Curve V pt 10"                                                , (int)RegisterAddress.IvCurveVoltages_10               ),
            new ModbusRegister("IV Curve V pt 11"                                                , (int)RegisterAddress.IvCurveVoltages_11               ),
            new ModbusRegister("IV Curve V pt 12"                                                , (int)RegisterAddress.IvCurveVoltages_12               ),
            new ModbusRegister("IV Curve V pt 13"                                                , (int)RegisterAddress.IvCurveVoltages_13               ),
            new ModbusRegister("IV Curve V pt 14"                                                , (int)RegisterAddress.IvCurveVoltages_14               ),
            new ModbusRegister("IV Curve V pt 15"                                                , (int)RegisterAddress.IvCurveVoltages_15               ),
            new ModbusRegister("IV Curve V pt 16"                                                , (int)RegisterAddress.IvCurveVoltages_16               ),
            new ModbusRegister("IV Curve V pt 17"                                                , (int)RegisterAddress.IvCurveVoltages_17               ),
            new ModbusRegister("IV Curve V pt 18"                                                , (int)RegisterAddress.IvCurveVoltages_18               ),
            new ModbusRegister("IV Curve V pt 19"                                                , (int)RegisterAddress.IvCurveVoltages_19               ),
            new ModbusRegister("IV Curve V pt 20"                                                , (int)RegisterAddress.IvCurveVoltages_20               ),
            new ModbusRegister("IV Curve V pt 21"                                                , (int)RegisterAddress.IvCurveVoltages_21               ),
            new ModbusRegister("IV Curve V pt 22"                                                , (int)RegisterAddress.IvCurveVoltages_22               ),
            new ModbusRegister("IV Curve V pt 23"                                                , (int)RegisterAddress.IvCurveVoltages_23               ),
            new ModbusRegister("IV Curve V pt 24"                                                , (int)RegisterAddress.IvCurveVoltages_24               ),
            new ModbusRegister("IV Curve V pt 25"                                                , (int)RegisterAddress.IvCurveVoltages_25               ),
            new ModbusRegister("IV Curve V pt 26"                                                , (int)RegisterAddress.IvCurveVoltages_26               ),
            new ModbusRegister("IV Curve V pt 27"                                                , (int)RegisterAddress.IvCurveVoltages_27               ),
            new ModbusRegister("IV Curve V pt 28"                                                , (int)RegisterAddress.IvCurveVoltages_28               ),
            new ModbusRegister("IV Curve V pt 29"                                                , (int)RegisterAddress.IvCurveVoltages_29               ),
            new ModbusRegister("IV Curve V pt 30"                                                , (int)RegisterAddress.IvCurveVoltages_30               ),
            new ModbusRegister("IV Curve V pt 31"                                                , (int)RegisterAddress.IvCurveVoltages_31               ),
            new ModbusRegister("IV Curve V pt 32"                                                , (int)RegisterAddress.IvCurveVoltages_32               ),
            new ModbusRegister("IV Curve V pt 33"                                                , (int)RegisterAddress.IvCurveVoltages_33               ),
            new ModbusRegister("IV Curve V pt 34"                                                , (int)RegisterAddress.IvCurveVoltages_34               ),
            new ModbusRegister("IV Curve V pt 35"                                                , (int)RegisterAddress.IvCurveVoltages_35               ),
            new ModbusRegister("IV Curve V pt 36"                                                , (int)RegisterAddress.IvCurveVoltages_36               ),
            new ModbusRegister("IV Curve V pt 37"                                                , (int)RegisterAddress.IvCurveVoltages_37               ),
            new ModbusRegister("IV Curve V pt 38"                                                , (int)RegisterAddress.IvCurveVoltages_38               ),
            new ModbusRegister("IV Curve V pt 39"                                                , (int)RegisterAddress.IvCurveVoltages_39               ),
            new ModbusRegister("IV Curve V pt 40"                                                , (int)RegisterAddress.IvCurveVoltages_40               ),
            new ModbusRegister("IV Curve V pt 41"                                                , (int)RegisterAddress.IvCurveVoltages_41               ),
            new ModbusRegister("IV Curve V pt 42"                                                , (int)RegisterAddress.IvCurveVoltages_42               ),
            new ModbusRegister("IV Curve V pt 43"                                                , (int)RegisterAddress.IvCurveVoltages_43               ),
            new ModbusRegister("IV Curve V pt 44"                                                , (int)RegisterAddress.IvCurveVoltages_44               ),
            new ModbusRegister("IV Curve V pt 45"                                                , (int)RegisterAddress.IvCurveVoltages_45               ),
            new ModbusRegister("IV Curve V pt 46"                                                , (int)RegisterAddress.IvCurveVoltages_46               ),
            new ModbusRegister("IV Curve V pt 47"                                                , (int)RegisterAddress.IvCurveVoltages_47               ),
            new ModbusRegister("IV Curve V pt 48"                                                , (int)RegisterAddress.IvCurveVoltages_48               ),
            new ModbusRegister("IV Curve V pt 49"                                                , (int)RegisterAddress.IvCurveVoltages_49               ),
            new ModbusRegister("IV Curve V pt 50"                                                , (int)RegisterAddress.IvCurveVoltages_50               ),
            new ModbusRegister("IV Curve V pt 51"                                                , (int)RegisterAddress.IvCurveVoltages_51               ),
            new ModbusRegister("IV Curve V pt 52"                                                , (int)RegisterAddress.IvCurveVoltages_52               ),
            new ModbusRegister("IV Curve V pt 53"                                                , (int)RegisterAddress.IvCurveVoltages_53               ),
            new ModbusRegister("IV Curve V pt 54"                                                , (int)RegisterAddress.IvCurveVoltages_54               ),
            new ModbusRegister("IV Curve V pt 55"                                                , (int)RegisterAddress.IvCurveVoltages_55               ),
            new ModbusRegister("IV Curve V pt 56"                                                , (int)RegisterAddress.IvCurveVoltages_56               ),
            new ModbusRegister("IV Curve V pt 57"                                                , (int)RegisterAddress.IvCurveVoltages_57               ),
            new ModbusRegister("IV Curve V pt 58"                                                , (int)RegisterAddress.IvCurveVoltages_58               ),
            new ModbusRegister("IV Curve V pt 59"                                                , (int)RegisterAddress.IvCurveVoltages_59               ),
            new ModbusRegister("IV Curve V pt 60"                                                , (int)RegisterAddress.IvCurveVoltages_60               ),
            new ModbusRegister("IV Curve V pt 61"                                                , (int)RegisterAddress.IvCurveVoltages_61               ),
            new ModbusRegister("IV Curve V pt 62"                                                , (int)RegisterAddress.IvCurveVoltages_62               ),
            new ModbusRegister("IV Curve V pt 63"                                                , (int)RegisterAddress.IvCurveVoltages_63               ),
            new ModbusRegister("IV Curve V pt 64"                                                , (int)RegisterAddress.IvCurveVoltages_64               ),
            new ModbusRegister("IV Curve V pt 65"                                                , (int)RegisterAddress.IvCurveVoltages_65               ),
            new ModbusRegister("IV Curve V pt 66"                                                , (int)RegisterAddress.IvCurveVoltages_66               ),
            new ModbusRegister("IV Curve V pt 67"                                                , (int)RegisterAddress.IvCurveVoltages_67               ),
            new ModbusRegister("IV Curve V pt 68"                                                , (int)RegisterAddress.IvCurveVoltages_68               ),
            new ModbusRegister("IV Curve V pt 69"                                                , (int)RegisterAddress.IvCurveVoltages_69               ),
            new ModbusRegister("IV Curve V pt 70"                                                , (int)RegisterAddress.IvCurveVoltages_70               ),
            new ModbusRegister("IV Curve V pt 71"                                                , (int)RegisterAddress.IvCurveVoltages_71               ),
            new ModbusRegister("IV Curve V pt 72"                                                , (int)RegisterAddress.IvCurveVoltages_72               ),
            new ModbusRegister("IV Curve V pt 73"                                                , (int)RegisterAddress.IvCurveVoltages_73               ),
            new ModbusRegister("IV Curve V pt 74"                                                , (int)RegisterAddress.IvCurveVoltages_74               ),
            new ModbusRegister("IV Curve V pt 75"                                                , (int)RegisterAddress.IvCurveVoltages_75               ),
            new ModbusRegister("IV Curve V pt 76"                                                , (int)RegisterAddress.IvCurveVoltages_76               ),
            new ModbusRegister("IV Curve V pt 77"                                                , (int)RegisterAddress.IvCurveVoltages_77               ),
            new ModbusRegister("IV Curve V pt 78"                                                , (int)RegisterAddress.IvCurveVoltages_78               ),
            new ModbusRegister("IV Curve V pt 79"                                                , (int)RegisterAddress.IvCurveVoltages_79               ),
            new ModbusRegister("IV Curve V pt 80"                                                , (int)RegisterAddress.IvCurveVoltages_80               ),
            new ModbusRegister("IV Curve V pt 81"                                                , (int)RegisterAddress.IvCurveVoltages_81               ),
            new ModbusRegister("IV Curve V pt 82"                                                , (int)RegisterAddress.IvCurveVoltages_82               ),
            new ModbusRegister("IV Curve V pt 83"                                                , (int)RegisterAddress.IvCurveVoltages_83               ),
            new ModbusRegister("IV Curve V pt 84"                                                , (int)RegisterAddress.IvCurveVoltages_84               ),
            new ModbusRegister("IV Curve V pt 85"                                                , (int)RegisterAddress.IvCurveVoltages_85               ),
            new ModbusRegister("IV Curve V pt 86"                                                , (int)RegisterAddress.IvCurveVoltages_86               ),
            new ModbusRegister("IV Curve V pt 87"                                                , (int)RegisterAddress.IvCurveVoltages_87               ),
            new ModbusRegister("IV Curve V pt 88"                                                , (int)RegisterAddress.IvCurveVoltages_88               ),
            new ModbusRegister("IV Curve V pt 89"                                                , (int)RegisterAddress.IvCurveVoltages_89               ),
            new ModbusRegister("IV Curve V pt 90"                                                , (int)RegisterAddress.IvCurveVoltages_90               ),
            new ModbusRegister("IV Curve V pt 91"                                                , (int)RegisterAddress.IvCurveVoltages_91               ),
            new ModbusRegister("IV Curve V pt 92"                                                , (int)RegisterAddress.IvCurveVoltages_92               ),
            new ModbusRegister("IV Curve V pt 93"                                                , (int)RegisterAddress.IvCurveVoltages_93               ),
            new ModbusRegister("IV Curve V pt 94"                                                , (int)RegisterAddress.IvCurveVoltages_94               ),
            new ModbusRegister("IV Curve V pt 95"                                                , (int)RegisterAddress.IvCurveVoltages_95               ),
            new ModbusRegister("IV Curve V pt 96"                                                , (int)RegisterAddress.IvCurveVoltages_96               ),
            new ModbusRegister("IV Curve V pt 97"                                                , (int)RegisterAddress.IvCurveVoltages_97               ),
            new ModbusRegister("IV Curve V pt 98"                                                , (int)RegisterAddress.IvCurveVoltages_98               ),
            new ModbusRegister("IV Curve V pt 99"                                                , (int)RegisterAddress.IvCurveVoltages_99               ),
            new ModbusRegister("IV Curve V pt 100"                                               , (int)RegisterAddress.IvCurveVoltages_100              ),
                                                                                                                                                         
            new ModbusRegister("IV Curve I pt 1"                                                 , (int)RegisterAddress.IvCurveCurrents_1                ),
            new ModbusRegister("IV Curve I pt 2"                                                 , (int)RegisterAddress.IvCurveCurrents_2                ),
            new ModbusRegister("IV Curve I pt 3"                                                 , (int)RegisterAddress.IvCurveCurrents_3                ),
            new ModbusRegister("IV Curve I pt 4"                                                 , (int)RegisterAddress.IvCurveCurrents_4                ),
            new ModbusRegister("IV Curve I pt 5"                                                 , (int)RegisterAddress.IvCurveCurrents_5                ),
            new ModbusRegister("IV Curve I pt 6"                                                 , (int)RegisterAddress.IvCurveCurrents_6                ),
            new ModbusRegister("IV Curve I pt 7"                                                 , (int)RegisterAddress.IvCurveCurrents_7                ),
            new ModbusRegister("IV Curve I pt 8"                                                 , (int)RegisterAddress.IvCurveCurrents_8                ),
            new ModbusRegister("IV Curve I pt 9"                                                 , (int)RegisterAddress.IvCurveCurrents_9                ),
            new ModbusRegister("IV Curve I pt 10"                                                , (int)RegisterAddress.IvCurveCurrents_10               ),
            new ModbusRegister("IV Curve I pt 11"                                                , (int)RegisterAddress.IvCurveCurrents_11               ),
            new ModbusRegister("IV Curve I pt 12"                                                , (int)RegisterAddress.IvCurveCurrents_12               ),
            new ModbusRegister("IV Curve I pt 13"                                                , (int)RegisterAddress.IvCurveCurrents_13               ),
            new ModbusRegister("IV Curve I pt 14"                                                , (int)RegisterAddress.IvCurveCurrents_14               ),
            new ModbusRegister("IV Curve I pt 15"                                                , (int)RegisterAddress.IvCurveCurrents_15               ),
            new ModbusRegister("IV Curve I pt 16"                                                , (int)RegisterAddress.IvCurveCurrents_16               ),
            new ModbusRegister("IV Curve I pt 17"                                                , (int)RegisterAddress.IvCurveCurrents_17               ),
            new ModbusRegister("IV Curve I pt 18"                                                , (int)RegisterAddress.IvCurveCurrents_18               ),
            new ModbusRegister("IV Curve I pt 19"                                                , (int)RegisterAddress.IvCurveCurrents_19               ),
            new ModbusRegister("IV Curve I pt 20"                                                , (int)RegisterAddress.IvCurveCurrents_20               ),
            new ModbusRegister("IV Curve I pt 21"                                                , (int)RegisterAddress.IvCurveCurrents_21               ),
            new ModbusRegister("IV Curve I pt 22"                                                , (int)RegisterAddress.IvCurveCurrents_22               ),
            new ModbusRegister("IV Curve I pt 23"                                                , (int)RegisterAddress.IvCurveCurrents_23               ),
            new ModbusRegister("IV Curve I pt 24"                                                , (int)RegisterAddress.IvCurveCurrents_24               ),
            new ModbusRegister("IV Curve I pt 25"                                                , (int)RegisterAddress.IvCurveCurrents_25               ),
            new ModbusRegister("IV Curve I pt 26"                                                , (int)RegisterAddress.IvCurveCurrents_26               ),
            new ModbusRegister("IV Curve I pt 27"                                                , (int)RegisterAddress.IvCurveCurrents_27               ),
            new ModbusRegister("IV Curve I pt 28"                                                , (int)RegisterAddress.IvCurveCurrents_28               ),
            new ModbusRegister("IV Curve I pt 29"                                                , (int)RegisterAddress.IvCurveCurrents_29               ),
            new ModbusRegister("IV Curve I pt 30"                                                , (int)RegisterAddress.IvCurveCurrents_30               ),
            new ModbusRegister("IV Curve I pt 31"                                                , (int)RegisterAddress.IvCurveCurrents_31               ),
            new ModbusRegister("IV Curve I pt 32"                                                , (int)RegisterAddress.IvCurveCurrents_32               ),
            new ModbusRegister("IV Curve I pt 33"                                                , (int)RegisterAddress.IvCurveCurrents_33               ),
            new ModbusRegister("IV Curve I pt 34"                                                , (int)RegisterAddress.IvCurveCurrents_34               ),
            new ModbusRegister("IV Curve I pt 35"                                                , (int)RegisterAddress.IvCurveCurrents_35               ),
            new ModbusRegister("IV Curve I pt 36"                                                , (int)RegisterAddress.IvCurveCurrents_36               ),
            new ModbusRegister("IV Curve I pt 37"                                                , (int)RegisterAddress.IvCurveCurrents_37               ),
            new ModbusRegister("IV Curve I pt 38"                                                , (int)RegisterAddress.IvCurveCurrents_38               ),
            new ModbusRegister("IV Curve I pt 39"                                                , (int)RegisterAddress.IvCurveCurrents_39               ),
            new ModbusRegister("IV Curve I pt 40"                                                , (int)RegisterAddress.IvCurveCurrents_40               ),
            new ModbusRegister("IV Curve I pt 41"                                                , (int)RegisterAddress.IvCurveCurrents_41               ),
            new ModbusRegister("IV Curve I pt 42"                                                , (int)RegisterAddress.IvCurveCurrents_42               ),
            new ModbusRegister("IV Curve I pt 43"                                                , (int)RegisterAddress.IvCurveCurrents_43               ),
            new ModbusRegister("IV Curve I pt 44"                                                , (int)RegisterAddress.IvCurveCurrents_44               ),
            new ModbusRegister("IV Curve I pt 45"                                                , (int)RegisterAddress.IvCurveCurrents_45               ),
            new ModbusRegister("IV Curve I pt 46"                                                , (int)RegisterAddress.IvCurveCurrents_46               ),
            new ModbusRegister("IV Curve I pt 47"                                                , (int)RegisterAddress.IvCurveCurrents_47               ),
            new ModbusRegister("IV Curve I pt 48"                                                , (int)RegisterAddress.IvCurveCurrents_48               ),
            new ModbusRegister("IV Curve I pt 49"                                                , (int)RegisterAddress.IvCurveCurrents_49               ),
            new ModbusRegister("IV Curve I pt 50"                                                , (int)RegisterAddress.IvCurveCurrents_50               ),
            new ModbusRegister("IV Curve I pt 51"                                                , (int)RegisterAddress.IvCurveCurrents_51               ),
            new ModbusRegister("IV Curve I pt 52"                                                , (int)RegisterAddress.IvCurveCurrents_52               ),
            new ModbusRegister("IV Curve I pt 53"                                                , (int)RegisterAddress.IvCurveCurrents_53               ),
            new ModbusRegister("IV Curve I pt 54"                                                , (int)RegisterAddress.IvCurveCurrents_54               ),
            new ModbusRegister("IV Curve I pt 55"                                                , (int)RegisterAddress.IvCurveCurrents_55               ),
            new ModbusRegister("IV Curve I pt 56"                                                , (int)RegisterAddress.IvCurveCurrents_56               ),
            new ModbusRegister("IV Curve I pt 57"                                                , (int)RegisterAddress.IvCurveCurrents_57               ),
            new ModbusRegister("IV Curve I pt 58"                                                , (int)RegisterAddress.IvCurveCurrents_58               ),
            new ModbusRegister("IV Curve I pt 59"                                                , (int)RegisterAddress.IvCurveCurrents_59               ),
            new ModbusRegister("IV Curve I pt 60"                                                , (int)RegisterAddress.IvCurveCurrents_60               ),
            new ModbusRegister("IV Curve I pt 61"                                                , (int)RegisterAddress.IvCurveCurrents_61               ),
            new ModbusRegister("IV Curve I pt 62"                                                , (int)RegisterAddress.IvCurveCurrents_62               ),
            new ModbusRegister("IV Curve I pt 63"                                                , (int)RegisterAddress.IvCurveCurrents_63               ),
            new ModbusRegister("IV Curve I pt 64"                                                , (int)RegisterAddress.IvCurveCurrents_64               ),
            new ModbusRegister("IV Curve I pt 65"                                                , (int)RegisterAddress.IvCurveCurrents_65               ),
            new ModbusRegister("IV Curve I pt 66"                                                , (int)RegisterAddress.IvCurveCurrents_66               ),
            new ModbusRegister("IV Curve I pt 67"                                                , (int)RegisterAddress.IvCurveCurrents_67               ),
            new ModbusRegister("IV Curve I pt 68"                                                , (int)RegisterAddress.IvCurveCurrents_68               ),
            new ModbusRegister("IV Curve I pt 69"                                                , (int)RegisterAddress.IvCurveCurrents_69               ),
            new ModbusRegister("IV Curve I pt 70"                                                , (int)RegisterAddress.IvCurveCurrents_70               ),
            new ModbusRegister("IV Curve I pt 71"                                                , (int)RegisterAddress.IvCurveCurrents_71               ),
            new ModbusRegister("IV Curve I pt 72"                                                , (int)RegisterAddress.IvCurveCurrents_72               ),
            new ModbusRegister("IV Curve I pt 73"                                                , (int)RegisterAddress.IvCurveCurrents_73               ),
            new ModbusRegister("IV Curve I pt 74"                                                , (int)RegisterAddress.IvCurveCurrents_74               ),
            new ModbusRegister("IV Curve I pt 75"                                                , (int)RegisterAddress.IvCurveCurrents_75               ),
            new ModbusRegister("IV Curve I pt 76"                                                , (int)RegisterAddress.IvCurveCurrents_76               ),
            new ModbusRegister("IV Curve I pt 77"                                                , (int)RegisterAddress.IvCurveCurrents_77               ),
            new ModbusRegister("IV Curve I pt 78"                                                , (int)RegisterAddress.IvCurveCurrents_78               ),
            new ModbusRegister("IV Curve I pt 79"                                                , (int)RegisterAddress.IvCurveCurrents_79               ),
            new ModbusRegister("IV Curve I pt 80"                                                , (int)RegisterAddress.IvCurveCurrents_80               ),
            new ModbusRegister("IV Curve I pt 81"                                                , (int)RegisterAddress.IvCurveCurrents_81               ),
            new ModbusRegister("IV Curve I pt 82"                                                , (int)RegisterAddress.IvCurveCurrents_82               ),
            new ModbusRegister("IV Curve I pt 83"                                                , (int)RegisterAddress.IvCurveCurrents_83               ),
            new ModbusRegister("IV Curve I pt 84"                                                , (int)RegisterAddress.IvCurveCurrents_84               ),
            new ModbusRegister("IV Curve I pt 85"                                                , (int)RegisterAddress.IvCurveCurrents_85               ),
            new ModbusRegister("IV Curve I pt 86"                                                , (int)RegisterAddress.IvCurveCurrents_86               ),
            new ModbusRegister("IV Curve I pt 87"                                                , (int)RegisterAddress.IvCurveCurrents_87               ),
            new ModbusRegister("IV Curve I pt 88"                                                , (int)RegisterAddress.IvCurveCurrents_88               ),
            new ModbusRegister("IV Curve I pt 89"                                                , (int)RegisterAddress.IvCurveCurrents_89               ),
            new ModbusRegister("IV Curve I pt 90"                                                , (int)RegisterAddress.IvCurveCurrents_90               ),
            new ModbusRegister("IV Curve I pt 91"                                                , (int)RegisterAddress.IvCurveCurrents_91               ),
            new ModbusRegister("IV Curve I pt 92"                                                , (int)RegisterAddress.IvCurveCurrents_92               ),
            new ModbusRegister("IV Curve I pt 93"                                                , (int)RegisterAddress.IvCurveCurrents_93               ),
            new ModbusRegister("IV Curve I pt 94"                                                , (int)RegisterAddress.IvCurveCurrents_94               ),
            new ModbusRegister("IV Curve I pt 95"                                                , (int)RegisterAddress.IvCurveCurrents_95               ),
            new ModbusRegister("IV Curve I pt 96"                                                , (int)RegisterAddress.IvCurveCurrents_96               ),
            new ModbusRegister("IV Curve I pt 97"                                                , (int)RegisterAddress.IvCurveCurrents_97               ),
            new ModbusRegister("IV Curve I pt 98"                                                , (int)RegisterAddress.IvCurveCurrents_98               ),
            new ModbusRegister("IV Curve I pt 99"                                                , (int)RegisterAddress.IvCurveCurrents_99               ),
            new ModbusRegister("IV Curve I pt 100"                                               , (int)RegisterAddress.IvCurveCurrents_100              ),

            new ModbusRegister("Normalization Status"                                            , (int)RegisterAddress.NormStatus                  ),
            new ModbusRegister("Normalization Code"                                              , (int)RegisterAddress.NormCode),


            new ModbusRegister("Status"                                                          , (int)RegisterAddress.Status_F1                        ),
            new ModbusRegister("Event Code"                                                      , (int)RegisterAddress.EventCode_F1                     ),
            new ModbusRegister("P.I Pmax"                                                        , (int)RegisterAddress.PerfIdxPmax_F1                   ),
            new ModbusRegister("P.I Isc"                                                         , (int)RegisterAddress.PerfIdxIsc_F1                    ),
            new ModbusRegister("P.I Pmax Avg"                                                    , (int)RegisterAddress.PerfIdxPmaxAvg_F1                ),
            new ModbusRegister("P.I Isc Avg"                                                     , (int)RegisterAddress.PerfIdxIscAvg_F1                 ),
            new ModbusRegister("Module Current (A)" 	                                         , (int)RegisterAddress.ModCurrent_F1                    ),
            new ModbusRegister("Module Voltage (V)"	                                             , (int)RegisterAddress.ModVoltage_F1                    ),
            new ModbusRegister("Output Current (A)" 	                                         , (int)RegisterAddress.OutputCurrent_F1                 ),
            new ModbusRegister("Output Voltage (V)" 	                                         , (int)RegisterAddress.OutputVoltage_F1                 ),
            new ModbusRegister("Module Temperature (°C)"                                         , (int)RegisterAddress.ModTemp_F1                       ),
            new ModbusRegister("Module Temperature RTD (°C)"                                     , (int)RegisterAddress.ModTempRtd_F1                    ),
            new ModbusRegister("Module Temperature VOC (°C)"                                     , (int)RegisterAddress.ModTempVoc_F1                    ),
            new ModbusRegister("Module Pmax (W)"                                                 , (int)RegisterAddress.ModPmax_F1                       ),
            new ModbusRegister("Module Imp (A)"                                                  , (int)RegisterAddress.ModImp_F1                        ),
            new ModbusRegister("Module Vmp (V)"                                                  , (int)RegisterAddress.ModVmp_F1                        ),
            new ModbusRegister("Module Isc (A)"                                                  , (int)RegisterAddress.ModIsc_F1                        ),
            new ModbusRegister("Module Voc (V)"                                                  , (int)RegisterAddress.ModVoc_F1                        ),
            new ModbusRegister("Module Irradiance (W/m²)"                                        , (int)RegisterAddress.ModIrrandiance_F1                ),
            new ModbusRegister("Front Irradiance (W/m²)"                                         , (int)RegisterAddress.FrntIrradiance_Uncorr_F1         ),
            new ModbusRegister("Front Irradiance Corrected (W/m²)"                               , (int)RegisterAddress.FrntIrradiance_Corr_F1           ),
            new ModbusRegister("Rear Irradiance (W/m²)"                                          , (int)RegisterAddress.RearIrradiance_Uncorr_F1         ),
            new ModbusRegister("Rear Irradiance Corrected (W/m²)"                                , (int)RegisterAddress.RearIrradiance_Corr_F1           ),
            new ModbusRegister("Total Effective Irradiance (W/m²)"                               , (int)RegisterAddress.TotalEffectiveIrradiance_F1      ),
            new ModbusRegister("Total Effective Irradiance (W/m²)"                               , (int)RegisterAddress.TotalEffectiveIrradiance_F1      ),
            new ModbusRegister("Sweep I.D"                                                       , (int)RegisterAddress.Sweep_ID_F1                      ),
            new ModbusRegister("Shunt Resistance (Ω)"                                            , (int)RegisterAddress.Rshunt_F1                        ),
            new ModbusRegister("Series Resistance (Ω)"                                           , (int)RegisterAddress.Rseries_F1                       ),

            new ModbusRegister("Status"                                                          , (int)RegisterAddress.Status_F2                        ),
            new ModbusRegister("Event Code"                                                      , (int)RegisterAddress.EventCode_F2                ),
            new ModbusRegister("P.I Pmax"                                                        , (int)RegisterAddress.PerfIdxPmax_F2               ),
            new ModbusRegister("P.I Isc"                                                         , (int)RegisterAddress.PerfIdxIsc_F2                ),
            new ModbusRegister("P.I Pmax Avg"                                                    , (int)RegisterAddress.PerfIdxPmaxAvg_F2            ),
            new ModbusRegister("P.I Isc Avg"                                                     , (int)RegisterAddress.PerfIdxIscAvg_F2             ),
            new ModbusRegister("Module Current (A)" 	                                         , (int)RegisterAddress.ModCurrent_F2                ),
            new ModbusRegister("Module Voltage (V)"	                                             , (int)RegisterAddress.ModVoltage_F2                ),
            new ModbusRegister("Output Current (A)" 	                                         , (int)RegisterAddress.OutputCurrent_F2             ),
            new ModbusRegister("Output Voltage (V)" 	                                         , (int)RegisterAddress.OutputVoltage_F2             ),
            new ModbusRegister("Module Temperature (°C)"                                         , (int)RegisterAddress.ModTemp_F2                   ),
            new ModbusRegister("Module Temperature RTD (°C)"                                     , (int)RegisterAddress.ModTempRtd_F2                ),
            new ModbusRegister("Module Temperature VOC (°C)"                                     , (int)RegisterAddress.ModTempVoc_F2                ),
            new ModbusRegister("Module Pmax (W)"                                                 , (int)RegisterAddress.ModPmax_F2                   ),
            new ModbusRegister("Module Imp (A)"                                                  , (int)RegisterAddress.ModImp_F2                    ),
            new ModbusRegister("Module Vmp (V)"                                                  , (int)RegisterAddress.ModVmp_F2                    ),
            new ModbusRegister("Module Isc (A)"                                                  , (int)RegisterAddress.ModIsc_F2                    ),
            new ModbusRegister("Module Voc (V)"                                                  , (int)RegisterAddress.ModVoc_F2                    ),
            new ModbusRegister("Module Irradiance (W/m²)"                                        , (int)RegisterAddress.ModIrrandiance_F2            ),
            new ModbusRegister("Front Irradiance (W/m²)"                                         , (int)RegisterAddress.FrntIrradiance_Uncorr_F2     ),
            new ModbusRegister("Front Irradiance Corrected (W/m²)"                               , (int)RegisterAddress.FrntIrradiance_Corr_F2       ),
            new ModbusRegister("Rear Irradiance (W/m²)"                                          , (int)RegisterAddress.RearIrradiance_Uncorr_F2     ),
            new ModbusRegister("Rear Irradiance Corrected (W/m²)"                                , (int)RegisterAddress.RearIrradiance_Corr_F2       ),
            new ModbusRegister("Total Effective Irradiance (W/m²)"                               , (int)RegisterAddress.TotalEffectiveIrradiance_F2  ),
            new ModbusRegister("Total Effective Irradiance (W/m²)"                               , (int)RegisterAddress.TotalEffectiveIrradiance_F2  ),
            new ModbusRegister("Sweep I.D"                                                       , (int)RegisterAddress.Sweep_ID_F2                  ),
            new ModbusRegister("Shunt Resistance (Ω)"                                            , (int)RegisterAddress.Rshunt_F2                    ),
            new ModbusRegister("Series Resistance (Ω)"                                           , (int)RegisterAddress.Rseries_F2                   ),


            new ModbusRegister("Status"                                                          , (int)RegisterAddress.Status_F3                        ),
            new ModbusRegister("Event Code"                                                      , (int)RegisterAddress.EventCode_F3                ),
            new ModbusRegister("P.I Pmax"                                                        , (int)RegisterAddress.PerfIdxPmax_F3               ),
            new ModbusRegister("P.I Isc"                                                         , (int)RegisterAddress.PerfIdxIsc_F3                ),
            new ModbusRegister("P.I Pmax Avg"                                                    , (int)RegisterAddress.PerfIdxPmaxAvg_F3            ),
            new ModbusRegister("P.I Isc Avg"                                                     , (int)RegisterAddress.PerfIdxIscAvg_F3             ),
            new ModbusRegister("Module Current (A)" 	                                         , (int)RegisterAddress.ModCurrent_F3                ),
            new ModbusRegister("Module Voltage (V)"	                                             , (int)RegisterAddress.ModVoltage_F3                ),
            new ModbusRegister("Output Current (A)" 	                                         , (int)RegisterAddress.OutputCurrent_F3             ),
            new ModbusRegister("Output Voltage (V)" 	                                         , (int)RegisterAddress.OutputVoltage_F3             ),
            new ModbusRegister("Module Temperature (°C)"                                         , (int)RegisterAddress.ModTemp_F3                   ),
            new ModbusRegister("Module Temperature RTD (°C)"                                     , (int)RegisterAddress.ModTempRtd_F3                ),
            new ModbusRegister("Module Temperature VOC (°C)"                                     , (int)RegisterAddress.ModTempVoc_F3                ),
            new ModbusRegister("Module Pmax (W)"                                                 , (int)RegisterAddress.ModPmax_F3                   ),
            new ModbusRegister("Module Imp (A)"                                                  , (int)RegisterAddress.ModImp_F3                    ),
            new ModbusRegister("Module Vmp (V)"                                                  , (int)RegisterAddress.ModVmp_F3                    ),
            new ModbusRegister("Module Isc (A)"                                                  , (int)RegisterAddress.ModIsc_F3                    ),
            new ModbusRegister("Module Voc (V)"                                                  , (int)RegisterAddress.ModVoc_F3                    ),
            new ModbusRegister("Module Irradiance (W/m²)"                                        , (int)RegisterAddress.ModIrrandiance_F3            ),
            new ModbusRegister("Front Irradiance (W/m²)"                                         , (int)RegisterAddress.FrntIrradiance_Uncorr_F3     ),
            new ModbusRegister("Front Irradiance Corrected (W/m²)"                               , (int)RegisterAddress.FrntIrradiance_Corr_F3       ),
            new ModbusRegister("Rear Irradiance (W/m²)"                                          , (int)RegisterAddress.RearIrradiance_Uncorr_F3     ),
            new ModbusRegister("Rear Irradiance Corrected (W/m²)"                                , (int)RegisterAddress.RearIrradiance_Corr_F3       ),
            new ModbusRegister("Total Effective Irradiance (W/m²)"                               , (int)RegisterAddress.TotalEffectiveIrradiance_F3  ),
            new ModbusRegister("Total Effective Irradiance (W/m²)"                               , (int)RegisterAddress.TotalEffectiveIrradiance_F3  ),
            new ModbusRegister("Sweep I.D"                                                       , (int)RegisterAddress.Sweep_ID_F3                  ),
            new ModbusRegister("Shunt Resistance (Ω)"                                            , (int)RegisterAddress.Rshunt_F3                    ),
            new ModbusRegister("Series Resistance (Ω)"                                           , (int)RegisterAddress.Rseries_F3                   ),

            new ModbusRegister("Status"                                                          , (int)RegisterAddress.Status_F4                        ),
            new ModbusRegister("Event Code"                                                      , (int)RegisterAddress.EventCode_F4                ),
            new ModbusRegister("P.I Pmax"                                                        , (int)RegisterAddress.PerfIdxPmax_F4               ),
            new ModbusRegister("P.I Isc"                                                         , (int)RegisterAddress.PerfIdxIsc_F4                ),
            new ModbusRegister("P.I Pmax Avg"                                                    , (int)RegisterAddress.PerfIdxPmaxAvg_F4            ),
            new ModbusRegister("P.I Isc Avg"                                                     , (int)RegisterAddress.PerfIdxIscAvg_F4             ),
            new ModbusRegister("Module Current (A)" 	                                         , (int)RegisterAddress.ModCurrent_F4                ),
            new ModbusRegister("Module Voltage (V)"	                                             , (int)RegisterAddress.ModVoltage_F4                ),
            new ModbusRegister("Output Current (A)" 	                                         , (int)RegisterAddress.OutputCurrent_F4             ),
            new ModbusRegister("Output Voltage (V)" 	                                         , (int)RegisterAddress.OutputVoltage_F4             ),
            new ModbusRegister("Module Temperature (°C)"                                         , (int)RegisterAddress.ModTemp_F4                   ),
            new ModbusRegister("Module Temperature RTD (°C)"                                     , (int)RegisterAddress.ModTempRtd_F4                ),
            new ModbusRegister("Module Temperature VOC (°C)"                                     , (int)RegisterAddress.ModTempVoc_F4                ),
            new ModbusRegister("Module Pmax (W)"                                                 , (int)RegisterAddress.ModPmax_F4                   ),
            new ModbusRegister("Module Imp (A)"                                                  , (int)RegisterAddress.ModImp_F4                    ),
            new ModbusRegister("Module Vmp (V)"                                                  , (int)RegisterAddress.ModVmp_F4                    ),
            new ModbusRegister("Module Isc (A)"                                                  , (int)RegisterAddress.ModIsc_F4                    ),
            new ModbusRegister("Module Voc (V)"                                                  , (int)RegisterAddress.ModVoc_F4                    ),
            new ModbusRegister("Module Irradiance (W/m²)"                                        , (int)RegisterAddress.ModIrrandiance_F4            ),
            new ModbusRegister("Front Irradiance (W/m²)"                                         , (int)RegisterAddress.FrntIrradiance_Uncorr_F4     ),
            new ModbusRegister("Front Irradiance Corrected (W/m²)"                               , (int)RegisterAddress.FrntIrradiance_Corr_F4       ),
            new ModbusRegister("Rear Irradiance (W/m²)"                                          , (int)RegisterAddress.RearIrradiance_Uncorr_F4     ),
            new ModbusRegister("Rear Irradiance Corrected (W/m²)"                                , (int)RegisterAddress.RearIrradiance_Corr_F4       ),
            new ModbusRegister("Total Effective Irradiance (W/m²)"                               , (int)RegisterAddress.TotalEffectiveIrradiance_F4  ),
            new ModbusRegister("Total Effective Irradiance (W/m²)"                               , (int)RegisterAddress.TotalEffectiveIrradiance_F4  ),
            new ModbusRegister("Sweep I.D"                                                       , (int)RegisterAddress.Sweep_ID_F4                  ),
            new ModbusRegister("Shunt Resistance (Ω)"                                            , (int)RegisterAddress.Rshunt_F4                    ),
            new ModbusRegister("Series Resistance (Ω)"                                           , (int)RegisterAddress.Rseries_F4                   ),

            new ModbusRegister("Status"                                                          , (int)RegisterAddress.Status_F5                        ),
            new ModbusRegister("Event Code"                                                      , (int)RegisterAddress.EventCode_F5                ),
            new ModbusRegister("P.I Pmax"                                                        , (int)RegisterAddress.PerfIdxPmax_F5               ),
            new ModbusRegister("P.I Isc"                                                         , (int)RegisterAddress.PerfIdxIsc_F5                ),
            new ModbusRegister("P.I Pmax Avg"                                                    , (int)RegisterAddress.PerfIdxPmaxAvg_F5            ),
            new ModbusRegister("P.I Isc Avg"                                                     , (int)RegisterAddress.PerfIdxIscAvg_F5             ),
            new ModbusRegister("Module Current (A)" 	                                         , (int)RegisterAddress.ModCurrent_F5                ),
            new ModbusRegister("Module Voltage (V)"	                                             , (int)RegisterAddress.ModVoltage_F5                ),
            new ModbusRegister("Output Current (A)" 	                                         , (int)RegisterAddress.OutputCurrent_F5             ),
            new ModbusRegister("Output Voltage (V)" 	                                         , (int)RegisterAddress.OutputVoltage_F5             ),
            new ModbusRegister("Module Temperature (°C)"                                         , (int)RegisterAddress.ModTemp_F5                   ),
            new ModbusRegister("Module Temperature RTD (°C)"                                     , (int)RegisterAddress.ModTempRtd_F5                ),
            new ModbusRegister("Module Temperature VOC (°C)"                                     , (int)RegisterAddress.ModTempVoc_F5                ),
            new ModbusRegister("Module Pmax (W)"                                                 , (int)RegisterAddress.ModPmax_F5                   ),
            new ModbusRegister("Module Imp (A)"                                                  , (int)RegisterAddress.ModImp_F5                    ),
            new ModbusRegister("Module Vmp (V)"                                                  , (int)RegisterAddress.ModVmp_F5                    ),
            new ModbusRegister("Module Isc (A)"                                                  , (int)RegisterAddress.ModIsc_F5                    ),
            new ModbusRegister("Module Voc (V)"                                                  , (int)RegisterAddress.ModVoc_F5                    ),
            new ModbusRegister("Module Irradiance (W/m²)"                                        , (int)RegisterAddress.ModIrrandiance_F5            ),
            new ModbusRegister("Front Irradiance (W/m²)"                                         , (int)RegisterAddress.FrntIrradiance_Uncorr_F5     ),
            new ModbusRegister("Front Irradiance Corrected (W/m²)"                               , (int)RegisterAddress.FrntIrradiance_Corr_F5       ),
            new ModbusRegister("Rear Irradiance (W/m²)"                                          , (int)RegisterAddress.RearIrradiance_Uncorr_F5     ),
            new ModbusRegister("Rear Irradiance Corrected (W/m²)"                                , (int)RegisterAddress.RearIrradiance_Corr_F5       ),
            new ModbusRegister("Total Effective Irradiance (W/m²)"                               , (int)RegisterAddress.TotalEffectiveIrradiance_F5  ),
            new ModbusRegister("Total Effective Irradiance (W/m²)"                               , (int)RegisterAddress.TotalEffectiveIrradiance_F5  ),
            new ModbusRegister("Sweep I.D"                                                       , (int)RegisterAddress.Sweep_ID_F5                  ),
            new ModbusRegister("Shunt Resistance (Ω)"                                            , (int)RegisterAddress.Rshunt_F5                    ),
            new ModbusRegister("Series Resistance (Ω)"                                           , (int)RegisterAddress.Rseries_F5                   ),

            new ModbusRegister("Status"                                                          , (int)RegisterAddress.Status_F6                        ),
            new ModbusRegister("Event Code"                                                      , (int)RegisterAddress.EventCode_F6                ),
            new ModbusRegister("P.I Pmax"                                                        , (int)RegisterAddress.PerfIdxPmax_F6               ),
            new ModbusRegister("P.I Isc"                                                         , (int)RegisterAddress.PerfIdxIsc_F6                ),
            new ModbusRegister("P.I Pmax Avg"                                                    , (int)RegisterAddress.PerfIdxPmaxAvg_F6            ),
            new ModbusRegister("P.I Isc Avg"                                                     , (int)RegisterAddress.PerfIdxIscAvg_F6             ),
            new ModbusRegister("Module Current (A)" 	                                         , (int)RegisterAddress.ModCurrent_F6                ),
            new ModbusRegister("Module Voltage (V)"	                                             , (int)RegisterAddress.ModVoltage_F6                ),
            new ModbusRegister("Output Current (A)" 	                                         , (int)RegisterAddress.OutputCurrent_F6             ),
            new ModbusRegister("Output Voltage (V)" 	                                         , (int)RegisterAddress.OutputVoltage_F6             ),
            new ModbusRegister("Module Temperature (°C)"                                         , (int)RegisterAddress.ModTemp_F6                   ),
            new ModbusRegister("Module Temperature RTD (°C)"                                     , (int)RegisterAddress.ModTempRtd_F6                ),
            new ModbusRegister("Module Temperature VOC (°C)"                                     , (int)RegisterAddress.ModTempVoc_F6                ),
            new ModbusRegister("Module Pmax (W)"                                                 , (int)RegisterAddress.ModPmax_F6                   ),
            new ModbusRegister("Module Imp (A)"                                                  , (int)RegisterAddress.ModImp_F6                    ),
            new ModbusRegister("Module Vmp (V)"                                                  , (int)RegisterAddress.ModVmp_F6                    ),
            new ModbusRegister("Module Isc (A)"                                                  , (int)RegisterAddress.ModIsc_F6                    ),
            new ModbusRegister("Module Voc (V)"                                                  , (int)RegisterAddress.ModVoc_F6                    ),
            new ModbusRegister("Module Irradiance (W/m²)"                                        , (int)RegisterAddress.ModIrrandiance_F6            ),
            new ModbusRegister("Front Irradiance (W/m²)"                                         , (int)RegisterAddress.FrntIrradiance_Uncorr_F6     ),
            new ModbusRegister("Front Irradiance Corrected (W/m²)"                               , (int)RegisterAddress.FrntIrradiance_Corr_F6       ),
            new ModbusRegister("Rear Irradiance (W/m²)"                                          , (int)RegisterAddress.RearIrradiance_Uncorr_F6     ),
            new ModbusRegister("Rear Irradiance Corrected (W/m²)"                                , (int)RegisterAddress.RearIrradiance_Corr_F6       ),
            new ModbusRegister("Total Effective Irradiance (W/m²)"                               , (int)RegisterAddress.TotalEffectiveIrradiance_F6  ),
            new ModbusRegister("Total Effective Irradiance (W/m²)"                               , (int)RegisterAddress.TotalEffectiveIrradiance_F6  ),
            new ModbusRegister("Sweep I.D"                                                       , (int)RegisterAddress.Sweep_ID_F6                  ),
            new ModbusRegister("Shunt Resistance (Ω)"                                            , (int)RegisterAddress.Rshunt_F6                    ),
            new ModbusRegister("Series Resistance (Ω)"                                           , (int)RegisterAddress.Rseries_F6                   ),

            // FOLLOWER 7
            new ModbusRegister("Status"                                                          , (int)RegisterAddress.Status_F7                        ),
            new ModbusRegister("Event Code"                                                      , (int)RegisterAddress.EventCode_F7                ),
            new ModbusRegister("P.I Pmax"                                                        , (int)RegisterAddress.PerfIdxPmax_F7               ),
            new ModbusRegister("P.I Isc"                                                         , (int)RegisterAddress.PerfIdxIsc_F7                ),
            new ModbusRegister("P.I Pmax Avg"                                                    , (int)RegisterAddress.PerfIdxPmaxAvg_F7            ),
            new ModbusRegister("P.I Isc Avg"                                                     , (int)RegisterAddress.PerfIdxIscAvg_F7             ),
            new ModbusRegister("Module Current (A)" 	                                         , (int)RegisterAddress.ModCurrent_F7                ),
            new ModbusRegister("Module Voltage (V)"	                                             , (int)RegisterAddress.ModVoltage_F7                ),
            new ModbusRegister("Output Current (A)" 	                                         , (int)RegisterAddress.OutputCurrent_F7             ),
            new ModbusRegister("Output Voltage (V)" 	                                         , (int)RegisterAddress.OutputVoltage_F7             ),
            new ModbusRegister("Module Temperature (°C)"                                         , (int)RegisterAddress.ModTemp_F7                   ),
            new ModbusRegister("Module Temperature RTD (°C)"                                     , (int)RegisterAddress.ModTempRtd_F7                ),
            new ModbusRegister("Module Temperature VOC (°C)"                                     , (int)RegisterAddress.ModTempVoc_F7                ),
            new ModbusRegister("Module Pmax (W)"                                                 , (int)RegisterAddress.ModPmax_F7                   ),
            new ModbusRegister("Module Imp (A)"                                                  , (int)RegisterAddress.ModImp_F7                    ),
            new ModbusRegister("Module Vmp (V)"                                                  , (int)RegisterAddress.ModVmp_F7                    ),
            new ModbusRegister("Module Isc (A)"                                                  , (int)RegisterAddress.ModIsc_F7                    ),
            new ModbusRegister("Module Voc (V)"                                                  , (int)RegisterAddress.ModVoc_F7                    ),
            new ModbusRegister("Module Irradiance (W/m²)"                                        , (int)RegisterAddress.ModIrrandiance_F7            ),
            new ModbusRegister("Front Irradiance (W/m²)"                                         , (int)RegisterAddress.FrntIrradiance_Uncorr_F7     ),
            new ModbusRegister("Front Irradiance Corrected (W/m²)"                               , (int)RegisterAddress.FrntIrradiance_Corr_F7       ),
            new ModbusRegister("Rear Irradiance (W/m²)"                                          , (int)RegisterAddress.RearIrradiance_Uncorr_F7     ),
            new ModbusRegister("Rear Irradiance Corrected (W/m²)"                                , (int)RegisterAddress.RearIrradiance_Corr_F7       ),
            new ModbusRegister("Total Effective Irradiance (W/m²)"                               , (int)RegisterAddress.TotalEffectiveIrradiance_F7  ),
            new ModbusRegister("Total Effective Irradiance (W/m²)"                               , (int)RegisterAddress.TotalEffectiveIrradiance_F7  ),
            new ModbusRegister("Sweep I.D"                                                       , (int)RegisterAddress.Sweep_ID_F7                  ),
            new ModbusRegister("Shunt Resistance (Ω)"                                            , (int)RegisterAddress.Rshunt_F7                    ),
            new ModbusRegister("Series Resistance (Ω)"                                           , (int)RegisterAddress.Rseries_F7                   ),

            new ModbusRegister("Status"                                                          , (int)RegisterAddress.Status_F8                        ),
            new ModbusRegister("Event Code"                                                      , (int)RegisterAddress.EventCode_F8                ),
            new ModbusRegister("P.I Pmax"                                                        , (int)RegisterAddress.PerfIdxPmax_F8               ),
            new ModbusRegister("P.I Isc"                                                         , (int)RegisterAddress.PerfIdxIsc_F8                ),
            new ModbusRegister("P.I Pmax Avg"                                                    , (int)RegisterAddress.PerfIdxPmaxAvg_F8            ),
            new ModbusRegister("P.I Isc Avg"                                                     , (int)RegisterAddress.PerfIdxIscAvg_F8             ),
            new ModbusRegister("Module Current (A)" 	                                         , (int)RegisterAddress.ModCurrent_F8                ),
            new ModbusRegister("Module Voltage (V)"	                                             , (int)RegisterAddress.ModVoltage_F8                ),
            new ModbusRegister("Output Current (A)" 	                                         , (int)RegisterAddress.OutputCurrent_F8             ),
            new ModbusRegister("Output Voltage (V)" 	                                         , (int)RegisterAddress.OutputVoltage_F8             ),
            new ModbusRegister("Module Temperature (°C)"                                         , (int)RegisterAddress.ModTemp_F8                   ),
            new ModbusRegister("Module Temperature RTD (°C)"                                     , (int)RegisterAddress.ModTempRtd_F8                ),
            new ModbusRegister("Module Temperature VOC (°C)"                                     , (int)RegisterAddress.ModTempVoc_F8                ),
            new ModbusRegister("Module Pmax (W)"                                                 , (int)RegisterAddress.ModPmax_F8                   ),
            new ModbusRegister("Module Imp (A)"                                                  , (int)RegisterAddress.ModImp_F8                    ),
            new ModbusRegister("Module Vmp (V)"                                                  , (int)RegisterAddress.ModVmp_F8                    ),
            new ModbusRegister("Module Isc (A)"                                                  , (int)RegisterAddress.ModIsc_F8                    ),
            new ModbusRegister("Module Voc (V)"                                                  , (int)RegisterAddress.ModVoc_F8                    ),
            new ModbusRegister("Module Irradiance  (W/m²)"                                       , (int)RegisterAddress.ModIrrandiance_F8            ),
            new ModbusRegister("Front Irradiance (W/m²)"                                         , (int)RegisterAddress.FrntIrradiance_Uncorr_F8     ),
            new ModbusRegister("Front Irradiance Corrected (W/m²)"                               , (int)RegisterAddress.FrntIrradiance_Corr_F8       ),
            new ModbusRegister("Rear Irradiance (W/m²)"                                          , (int)RegisterAddress.RearIrradiance_Uncorr_F8     ),
            new ModbusRegister("Rear Irradiance Corrected (W/m²)"                                , (int)RegisterAddress.RearIrradiance_Corr_F8       ),
            new ModbusRegister("Total Effective Irradiance (W/m²)"                               , (int)RegisterAddress.TotalEffectiveIrradiance_F8  ),
            new ModbusRegister("Total Effective Irradiance (W/m²)"                               , (int)RegisterAddress.TotalEffectiveIrradiance_F8  ),
            new ModbusRegister("Sweep I.D"                                                       , (int)RegisterAddress.Sweep_ID_F8                  ),
            new ModbusRegister("Shunt Resistance (Ω)"                                            , (int)RegisterAddress.Rshunt_F8                    ),
            new ModbusRegister("Series Resistance (Ω)"                                           , (int)RegisterAddress.Rseries_F8                   ),

            new ModbusRegister("Transmission Loss "                                              , (int)RegisterAddress.Tloss_Mars1                      ),
            new ModbusRegister("Transmission Loss "                                              , (int)RegisterAddress.Tloss_Mars2                      ),
            new ModbusRegister("Irradiance (W/m²)"                                               , (int)RegisterAddress.Irradiance_RC22_1                ),
            new ModbusRegister("Irradiance (W/m²)"                                               , (int)RegisterAddress.Irradiance_RC22_2                ),
            new ModbusRegister("Irradiance (W/m²)"                                               , (int)RegisterAddress.Irradiance_RC22_3                ),
            new ModbusRegister("Irradiance (W/m²)"                                               , (int)RegisterAddress.Irradiance_RC22_4                ),

            new ModbusRegister("Status"                                                          , (int)RegisterAddress.Status_CellWash                  ),
            new ModbusRegister("Event Code"                                                      , (int)RegisterAddress.EvCode_CellWash                  ),
            new ModbusRegister("Water Low (true/false)"                                          , (int)RegisterAddress.WaterLvlLow_CellWash                ),
            new ModbusRegister("Pump 1 Last Washed (s)"                                          , (int)RegisterAddress.TSLWP1_CellWash),
            new ModbusRegister("Pump 2 Last Washed (s)"                                          , (int)RegisterAddress.TSLWP2_CellWash),

            new ModbusRegister("RTU Address "                                                    , (int)RegisterAddress.RTU_Address                      ),
            new ModbusRegister("RTU Baud Rate "                                                  , (int)RegisterAddress.RTU_BaudRate                     ),
            new ModbusRegister("RTU Data Format "                                                , (int)RegisterAddress.RTU_Data_Format                  ),
            new ModbusRegister("Part Number "                                                    , (int)RegisterAddress.PartNumber                       ),
            new ModbusRegister("Part Number Suffix "                                             , (int)RegisterAddress.PartNumberSuffix                 ),
            new ModbusRegister("Part Revision "                                                  , (int)RegisterAddress.PartRevision                     ),
            new ModbusRegister("Serial Number "                                                  , (int)RegisterAddress.SerialNumber                     ),
            new ModbusRegister("Firmware Revision Combo "                                        , (int)RegisterAddress.FirmwareRevisionCombo            ),
            new ModbusRegister("Firmware Revision Low Side "                                     , (int)RegisterAddress.FirmwareRevisionLowSide          ),
            new ModbusRegister("Firmware Revision High Side "                                    , (int)RegisterAddress.FirmwareRevisionHighSide         ),
            new ModbusRegister("Device Configuration"                                            , (int)RegisterAddress.DeviceConfig                     ),
            new ModbusRegister("System Configuration"                                            , (int)RegisterAddress.SystemConfig                     ),
            new ModbusRegister("# RDE300i Followers"                                             , (int)RegisterAddress.NumRde300iFollowers              ),
            new ModbusRegister("# Mars"                                                          , (int)RegisterAddress.NumMarsFwrs                      ),
            new ModbusRegister("# RC22"                                                          , (int)RegisterAddress.NumRC22Fwrs                      ),
            new ModbusRegister(""                                                                , (int)RegisterAddress.reservedCfg1                     ),
            new ModbusRegister(""                                                                , (int)RegisterAddress.reservedCfg2                     ),
            new ModbusRegister(""                                                                , (int)RegisterAddress.reservedCfg3                     ),
            new ModbusRegister(""                                                                , (int)RegisterAddress.reservedCfg4                     ),
            new ModbusRegister("External Trigger"                                                , (int)RegisterAddress.IvTriggerMode                    ),
            new ModbusRegister("Full Sweep Period (s)"                                           , (int)RegisterAddress.FullSweepPeriod                  ),
            new ModbusRegister("Mini Sweep Period (s)"                                           , (int)RegisterAddress.MiniSweepPeriod                  ),
            new ModbusRegister("Full Sweeps"                                                     , (int)RegisterAddress.FullSweepsEnable                 ),
            new ModbusRegister("Mini Sweeps"                                                     , (int)RegisterAddress.MiniSweepsEnable                 ),
            new ModbusRegister("Module Temperature Mode"                                         , (int)RegisterAddress.ModTempMode                      ),
            new ModbusRegister("Performance Index Averaging Window"                              , (int)RegisterAddress.PerfIdxAvgingTime                ),
            new ModbusRegister("Irradiance Threshold (W/m²)\n(Leader Only)"                      , (int)RegisterAddress.IrradianceThreshold              ),
            new ModbusRegister("Estimated IV Curves"                                             , (int)RegisterAddress.CurveEstimateEnable              ),
            new ModbusRegister("Rear Irradiance Uniformity Threshold (%)\n(Leader Only)"         , (int)RegisterAddress.RearIrrUniformityThresh          ),

            new ModbusRegister("Ping "                                                           , (int)RegisterAddress.Ping                             ),
            new ModbusRegister("5V Power State"                                                  , (int)RegisterAddress._5V_powerState                   ),
            new ModbusRegister("24V Power State"                                                 , (int)RegisterAddress._24V_powerState                  ),
            new ModbusRegister("LED Blink State"                                                 , (int)RegisterAddress.LED_blinkState                   ),
            new ModbusRegister("Ping RC18"                                                       , (int)RegisterAddress.AUX_RC18_Ping                    ),
            new ModbusRegister("Erase Ext Flash"                                                 , (int)RegisterAddress.EraseMemory                      ),
            new ModbusRegister("Data Write Period"                                               , (int)RegisterAddress.DataRecWritePeriod               ),
            new ModbusRegister("Write Default User Memory"                                       , (int)RegisterAddress.DefaultUserMemory                ),
            new ModbusRegister("External Flash Write Status"                                     , (int)RegisterAddress.ExtFlashWriteStatus              ),

            new ModbusRegister("5V HS Run Pin State"                                             , (int)RegisterAddress._5V_HSrunState                   ),
            new ModbusRegister("24V Run Pin State"                                               , (int)RegisterAddress._24V_runState                    ),
            new ModbusRegister("5V Power Good"                                                   , (int)RegisterAddress._5V_pGoodState                   ),
            new ModbusRegister("24V Power Good"                                                  , (int)RegisterAddress._24V_pGoodState                  ),

            new ModbusRegister("Self Test Go"                                                    , (int)RegisterAddress.SelfTestGo                       ),
            new ModbusRegister("Self Test Result"                                                , (int)RegisterAddress.SelfTestResult                   ),

            new ModbusRegister("Reset P.I Calc"                                                  , (int)RegisterAddress.RstPerfIdxCalc                   ),
            new ModbusRegister("Num IV data pts"                                                 , (int)RegisterAddress.NumIvDataPoints                  ),
            new ModbusRegister("Normalization State"                                             , (int)RegisterAddress.NormState),

            new ModbusRegister("Set Release"                                                     , (int)RegisterAddress.SetReleaseDutyCycle              ),
            new ModbusRegister("Set Load Current"                                                , (int)RegisterAddress.SetLoadCurrent                   ),
            new ModbusRegister("Set Smart Bypass"                                                , (int)RegisterAddress.SetSmartBypass                   ),
            new ModbusRegister("Refresh HS Cal Table"                                            , (int)RegisterAddress.RefreshHighSideCalTable          ),
            new ModbusRegister("Unlock HS Cal Table"                                             , (int)RegisterAddress.UnlockHighSideCalTable           ),
            new ModbusRegister("HS Cal Table Write Offset"                                       , (int)RegisterAddress.HsCalWriteOffset                 ),
            new ModbusRegister("HS Cal Table Write Length"                                       , (int)RegisterAddress.HsCalWriteLength                 ),
            new ModbusRegister("Write HS Cal Table"                                              , (int)RegisterAddress.WriteHighSideCalTable            ),
            new ModbusRegister("Test Override Cmd Status"                                        , (int)RegisterAddress.TestOverrideCmdStatus            ),

            new ModbusRegister("Enter Low Side Bootloader "                                      , (int)RegisterAddress.BootloaderLowSide                ),
            new ModbusRegister("Pass Comms High Side "                                           , (int)RegisterAddress.PassCommsHighSide                ),
            new ModbusRegister("Pass Comms Aux "                                                 , (int)RegisterAddress.PassCommsAux                     ),
            new ModbusRegister("Flash Dump Mode"                                                 , (int)RegisterAddress.DumpMemory                       ),

            new ModbusRegister("Unlock"                                                          , (int)RegisterAddress.Unlock                           ),
            new ModbusRegister("Test Override"                                                   , (int)RegisterAddress.TestOverride                     ),

            new ModbusRegister("I module 10A "                                                   , (int)RegisterAddress.I_mod_10A                        ),
            new ModbusRegister("I module 30A "                                                   , (int)RegisterAddress.I_mod_30A                        ),
            new ModbusRegister("V module 50V "                                                   , (int)RegisterAddress.V_mod_50V                        ),
            new ModbusRegister("V module 250V "                                                  , (int)RegisterAddress.V_mod_250V                       ),
            new ModbusRegister("I string 10A "                                                   , (int)RegisterAddress.I_string_10A                     ),
            new ModbusRegister("I string 30A "                                                   , (int)RegisterAddress.I_string_30A                     ),
            new ModbusRegister("V string 50V "                                                   , (int)RegisterAddress.V_string_50V                     ),
            new ModbusRegister("V string 250V "                                                  , (int)RegisterAddress.V_string_250V                    ),
            new ModbusRegister("I load 30A "                                                     , (int)RegisterAddress.I_load_30A                       ),
            new ModbusRegister("Rtd Resistance (Ω) "                                             , (int)RegisterAddress.Rtd_ohms                         ),
            new ModbusRegister("Rtd Temperature (°C)"                                            , (int)RegisterAddress.rtd_temp                         ),
            new ModbusRegister("PCB Temperature (°C)"                                            , (int)RegisterAddress.Pcb_highside_temp        ),

            new ModbusRegister("HS SN"                                                           , (int)RegisterAddress.hsCalSN                          ),
            new ModbusRegister("HS PN"                                                           , (int)RegisterAddress.hsCalPN                          ),
            new ModbusRegister("HS PN Suffix"                                                    , (int)RegisterAddress.hsCalPN_Sfx                      ),
            new ModbusRegister("HS PN Rev"                                                       , (int)RegisterAddress.hsCalPN_Rev                      ),
            new ModbusRegister("Calibration Date"                                                , (int)RegisterAddress.hsCalDate                        ),
            new ModbusRegister("Calibration Time "                                               , (int)RegisterAddress.hsCalTime                        ),
            new ModbusRegister(""                                                                , (int)RegisterAddress.hsCalLoadDrvrRev                 ),
            new ModbusRegister(""                                                                , (int)RegisterAddress.hsCalRsvd2                       ),
            new ModbusRegister(""                                                                , (int)RegisterAddress.hsCalRsvd3                       ),
            new ModbusRegister(""                                                                , (int)RegisterAddress.hsCalRsvd4                       ),

            new ModbusRegister("I mod 10A C0 "                                                   , (int)RegisterAddress.I_mod_10A_C0                     ),
            new ModbusRegister("I mod 10A C1 "                                                   , (int)RegisterAddress.I_mod_10A_C1                     ),
            new ModbusRegister("I mod 10A C2 "                                                   , (int)RegisterAddress.I_mod_10A_C2                     ),
            new ModbusRegister("I mod 10A C3 "                                                   , (int)RegisterAddress.I_mod_10A_C3                     ),
            new ModbusRegister("I mod 10A T0 "                                                   , (int)RegisterAddress.I_mod_10A_T0                     ),
            new ModbusRegister("I mod 10A T1 "                                                   , (int)RegisterAddress.I_mod_10A_T1                     ),

            new ModbusRegister("I mod 30A C0"                                                    , (int)RegisterAddress.I_mod_30A_C0                     ),
            new ModbusRegister("I mod 30A C1"                                                    , (int)RegisterAddress.I_mod_30A_C1                     ),
            new ModbusRegister("I mod 30A C2"                                                    , (int)RegisterAddress.I_mod_30A_C2                     ),
            new ModbusRegister("I mod 30A C3"                                                    , (int)RegisterAddress.I_mod_30A_C3                     ),
            new ModbusRegister("I mod 30A T0"                                                    , (int)RegisterAddress.I_mod_30A_T0                     ),
            new ModbusRegister("I mod 30A T1"                                                    , (int)RegisterAddress.I_mod_30A_T1                     ),

            new ModbusRegister("V mod 50V C0"                                                    , (int)RegisterAddress.V_mod_50V_C0                     ),
            new ModbusRegister("V mod 50V C1"                                                    , (int)RegisterAddress.V_mod_50V_C1                     ),
            new ModbusRegister("V mod 50V C2"                                                    , (int)RegisterAddress.V_mod_50V_C2                     ),
            new ModbusRegister("V mod 50V C3"                                                    , (int)RegisterAddress.V_mod_50V_C3                     ),
            new ModbusRegister("V mod 50V T0"                                                    , (int)RegisterAddress.V_mod_50V_T0                     ),
            new ModbusRegister("V mod 50V T1"                                                    , (int)RegisterAddress.V_mod_50V_T1                     ),

            new ModbusRegister("V mod 250V C0"                                                   , (int)RegisterAddress.V_mod_250V_C0                    ),
            new ModbusRegister("V mod 250V C1"                                                   , (int)RegisterAddress.V_mod_250V_C1                    ),
            new ModbusRegister("V mod 250V C2"                                                   , (int)RegisterAddress.V_mod_250V_C2                    ),
            new ModbusRegister("V mod 250V C3"                                                   , (int)RegisterAddress.V_mod_250V_C3                    ),
            new ModbusRegister("V mod 250V T0"                                                   , (int)RegisterAddress.V_mod_250V_T0                    ),
            new ModbusRegister("V mod 250V T1"                                                   , (int)RegisterAddress.V_mod_250V_T1                    ),

            new ModbusRegister("I string 10A C0"                                                 , (int)RegisterAddress.I_string_10A_C0                  ),
            new ModbusRegister("I string 10A C1"                                                 , (int)RegisterAddress.I_string_10A_C1                  ),
            new ModbusRegister("I string 10A C2"                                                 , (int)RegisterAddress.I_string_10A_C2                  ),
            new ModbusRegister("I string 10A C3"                                                 , (int)RegisterAddress.I_string_10A_C3                  ),
            new ModbusRegister("I string 10A T0"                                                 , (int)RegisterAddress.I_string_10A_T0                  ),
            new ModbusRegister("I string 10A T1"                                                 , (int)RegisterAddress.I_string_10A_T1                  ),

            new ModbusRegister("I string 30A C0"                                                 , (int)RegisterAddress.I_string_30A_C0                  ),
            new ModbusRegister("I string 30A C1"                                                 , (int)RegisterAddress.I_string_30A_C1                  ),
            new ModbusRegister("I string 30A C2"                                                 , (int)RegisterAddress.I_string_30A_C2                  ),
            new ModbusRegister("I string 30A C3"                                                 , (int)RegisterAddress.I_string_30A_C3                  ),
            new ModbusRegister("I string 30A T0"                                                 , (int)RegisterAddress.I_string_30A_T0                  ),
            new ModbusRegister("I string 30A T1"                                                 , (int)RegisterAddress.I_string_30A_T1                  ),

            new ModbusRegister("V string 50V C0"                                                 , (int)RegisterAddress.V_string_50V_C0                  ),
            new ModbusRegister("V string 50V C1"                                                 , (int)RegisterAddress.V_string_50V_C1                  ),
            new ModbusRegister("V string 50V C2"                                                 , (int)RegisterAddress.V_string_50V_C2                  ),
            new ModbusRegister("V string 50V C3"                                                 , (int)RegisterAddress.V_string_50V_C3                  ),
            new ModbusRegister("V string 50V T0"                                                 , (int)RegisterAddress.V_string_50V_T0                  ),
            new ModbusRegister("V string 50V T1"                                                 , (int)RegisterAddress.V_string_50V_T1                  ),

            new ModbusRegister("V string 250V C0"                                                , (int)RegisterAddress.V_string_250V_C0                 ),
            new ModbusRegister("V string 250V C1"                                                , (int)RegisterAddress.V_string_250V_C1                 ),
            new ModbusRegister("V string 250V C2"                                                , (int)RegisterAddress.V_string_250V_C2                 ),
            new ModbusRegister("V string 250V C3"                                                , (int)RegisterAddress.V_string_250V_C3                 ),
            new ModbusRegister("V string 250V T0"                                                , (int)RegisterAddress.V_string_250V_T0                 ),
            new ModbusRegister("V string 250V T1"                                                , (int)RegisterAddress.V_string_250V_T1                 ),

            new ModbusRegister("I load 30A C0"                                                   , (int)RegisterAddress.I_load_30A_C0                    ),
            new ModbusRegister("I load 30A C1"                                                   , (int)RegisterAddress.I_load_30A_C1                    ),
            new ModbusRegister("I load 30A C2"                                                   , (int)RegisterAddress.I_load_30A_C2                    ),
            new ModbusRegister("I load 30A C3"                                                   , (int)RegisterAddress.I_load_30A_C3                    ),
            new ModbusRegister("I load 30A T0"                                                   , (int)RegisterAddress.I_load_30A_T0                    ),
            new ModbusRegister("I load 30A T1"                                                   , (int)RegisterAddress.I_load_30A_T1                    ),

            new ModbusRegister("V15VPV Offset"                                                   , (int)RegisterAddress._15vPv_offset                    ),
            new ModbusRegister("V15VPV Slope"	                                                 , (int)RegisterAddress._15vPv_slope	, 1.0f               ),
            new ModbusRegister("V15VEXT Offset"                                                  , (int)RegisterAddress._15vExt_offset                   ),
            new ModbusRegister("V15VEXT Slope"	                                                 , (int)RegisterAddress._15vExt_slope	, 1.0f               ),
            new ModbusRegister("DAC0 Offset"                                                     , (int)RegisterAddress.dac0_offset                      ),
            new ModbusRegister("DAC0 Slope"	                                                 , (int)RegisterAddress.dac0_slope	, 1.0f                 ),
            new ModbusRegister("DAC1 Offset"                                                     , (int)RegisterAddress.dac1_offset                      ),
            new ModbusRegister("DAC1 Slope"	                                                 , (int)RegisterAddress.dac1_slope	, 1.0f                 ),
            new ModbusRegister("Load Factor Offset"                                              , (int)RegisterAddress.load_ftor_lo_offset              ),
            new ModbusRegister("Load Factor Slope"	                                             , (int)RegisterAddress.load_ftor_lo_slope	, 1.0f            ),
            new ModbusRegister("Mod VI Factor 50V"                                               , (int)RegisterAddress.Mod_vi_ftor_50                   , 0.05f                 ),
            new ModbusRegister("Mod VI Factor 250V"                                              , (int)RegisterAddress.Mod_vi_ftor_250                  , 0.05f                 ),
            new ModbusRegister("Str VI Factor 50V"                                               , (int)RegisterAddress.Str_vi_ftor_50                  , 0.05f                 ),
            new ModbusRegister("Str VI Factor 250V"                                              , (int)RegisterAddress.Str_vi_ftor_250                  , 0.05f                 ),
            new ModbusRegister("Load Factor Offset"                                              , (int)RegisterAddress.load_ftor_hi_offset              ),
            new ModbusRegister("Load Factor Slope"	                                             , (int)RegisterAddress.load_ftor_hi_slope	, 1.0f            ),

            new ModbusRegister("Irradiance Ref (W/m²)"                                           , (int)RegisterAddress.IrradianceRef                    ),
            new ModbusRegister("Temp Ref (°C)"                                                   , (int)RegisterAddress.TemperatureRef                   ),
            new ModbusRegister("Pmax Ref (W)"                                                    , (int)RegisterAddress.PmaxRef                          ),
            new ModbusRegister("Isc Ref (A)"                                                     , (int)RegisterAddress.IscRef                           ),
            new ModbusRegister("Voc Ref (V)"                                                     , (int)RegisterAddress.VocRef                           ),
            new ModbusRegister("Imp Ref (A)"                                                     , (int)RegisterAddress.ImpRef                           ),
            new ModbusRegister("Vmp Ref (V)"                                                     , (int)RegisterAddress.VmpRef                           ),
            new ModbusRegister("Pmax Temperature Coefficient (%/°C)"                             , (int)RegisterAddress.PmaxTempCo                       ),
            new ModbusRegister("Isc Temperature Coefficient (%/°C)"                              , (int)RegisterAddress.IscTempCo                        ),
            new ModbusRegister("Voc Temperature Coefficient (%/°C)"                              , (int)RegisterAddress.VocTempCo                        ),
            new ModbusRegister("Imp Temperature Coefficient (%/°C)"                              , (int)RegisterAddress.ImpTempCo                        ),
            new ModbusRegister("Vmp Temperature Coefficient (%/°C)"                              , (int)RegisterAddress.VmpTempCo                        ),
            new ModbusRegister("Pmax Bifaciality"                                                , (int)RegisterAddress.PmaxBifaciality                  ),
            new ModbusRegister("Isc Bifaciality"                                                 , (int)RegisterAddress.IscBifaciality                   ),
            new ModbusRegister("Normalization Pmax"                                              , (int)RegisterAddress.NormalizationPmax                ),
            new ModbusRegister("Normalization Isc"                                               , (int)RegisterAddress.NormalizationIsc                 ),

            new ModbusRegister("Cal Matrix # Entries"                                            , (int)RegisterAddress.CalMatrixNumEntries              ),
            new ModbusRegister("Cal Matrix Irradiance"                                           , (int)RegisterAddress.CalMatrixIrradiance              ),
            new ModbusRegister("Cal Matrix Temperature"                                          , (int)RegisterAddress.CalMatrixTemperature             ),
            new ModbusRegister("Cal Matrix Pmax"                                                 , (int)RegisterAddress.CalMatrixPmax                    ),
            new ModbusRegister("Cal Matrix Isc"                                                  , (int)RegisterAddress.CalMatrixIsc                     ),
            new ModbusRegister("Cal Matrix Voc"                                                  , (int)RegisterAddress.CalMatrixVoc                     ),
            new ModbusRegister("Cal Matrix Imp"                                                  , (int)RegisterAddress.CalMatrixImp                     ),
            new ModbusRegister("Cal Matrix Vmp"                                                  , (int)RegisterAddress.CalMatrixVmp                     ),

            new ModbusRegister("Event Code Elapsed Times 1"                                      , (int)RegisterAddress.EventCodeElapsedTimes_1          ),
            new ModbusRegister("Event Code Elapsed Times 2"                                      , (int)RegisterAddress.EventCodeElapsedTimes_2          ),
            new ModbusRegister("Event Code Elapsed Times 3"                                      , (int)RegisterAddress.EventCodeElapsedTimes_3          ),
            new ModbusRegister("Event Code Elapsed Times 4"                                      , (int)RegisterAddress.EventCodeElapsedTimes_4          ),
            new ModbusRegister("Event Code Elapsed Times 5"                                      , (int)RegisterAddress.EventCodeElapsedTimes_5          ),
            new ModbusRegister("Event Code Elapsed Times 6"                                      , (int)RegisterAddress.EventCodeElapsedTimes_6          ),
            new ModbusRegister("Event Code Elapsed Times 7"                                      , (int)RegisterAddress.EventCodeElapsedTimes_7          ),
            new ModbusRegister("Event Code Elapsed Times 8"                                      , (int)RegisterAddress.EventCodeElapsedTimes_8          ),
            new ModbusRegister("Event Code Elapsed Times 9"                                      , (int)RegisterAddress.EventCodeElapsedTimes_9          ),
            new ModbusRegister("Event Code Elapsed Times 10"                                     , (int)RegisterAddress.EventCodeElapsedTimes_10         ),                                      
            new ModbusRegister("Event Code Elapsed Times 11"                                     , (int)RegisterAddress.EventCodeElapsedTimes_11         ),
            new ModbusRegister("Event Code Elapsed Times 12"                                     , (int)RegisterAddress.EventCodeElapsedTimes_12         ),
            new ModbusRegister("Event Code Elapsed Times 13"                                     , (int)RegisterAddress.EventCodeElapsedTimes_13         ),
            new ModbusRegister("Event Code Elapsed Times 14"                                     , (int)RegisterAddress.EventCodeElapsedTimes_14         ),
            new ModbusRegister("Event Code Elapsed Times 15"                                     , (int)RegisterAddress.EventCodeElapsedTimes_15         ),
            new ModbusRegister("Event Code Elapsed Times 16"                                     , (int)RegisterAddress.EventCodeElapsedTimes_16         ),
            new ModbusRegister("Event Code Elapsed Times 17"                                     , (int)RegisterAddress.EventCodeElapsedTimes_17         ),
            new ModbusRegister("Event Code Elapsed Times 18"                                     , (int)RegisterAddress.EventCodeElapsedTimes_18         ),
            new ModbusRegister("Event Code Elapsed Times 19"                                     , (int)RegisterAddress.EventCodeElapsedTimes_19         ),                                      
            new ModbusRegister("Event Code Elapsed Times 20"                                     , (int)RegisterAddress.EventCodeElapsedTimes_20         ),
            new ModbusRegister("Event Code Elapsed Times 21"                                     , (int)RegisterAddress.EventCodeElapsedTimes_21         ),
            new ModbusRegister("Event Code Elapsed Times 22"                                     , (int)RegisterAddress.EventCodeElapsedTimes_22         ),
            new ModbusRegister("Event Code Elapsed Times 23"                                     , (int)RegisterAddress.EventCodeElapsedTimes_23         ),
            new ModbusRegister("Event Code Elapsed Times 24"                                     , (int)RegisterAddress.EventCodeElapsedTimes_24         ),
            new ModbusRegister("Event Code Elapsed Times 25"                                     , (int)RegisterAddress.EventCodeElapsedTimes_25         ),
            new ModbusRegister("Event Code Elapsed Times 26"                                     , (int)RegisterAddress.EventCodeElapsedTimes_26         ),
            new ModbusRegister("Event Code Elapsed Times 27"                                     , (int)RegisterAddress.EventCodeElapsedTimes_27         ),
            new ModbusRegister("Event Code Elapsed Times 28"                                     , (int)RegisterAddress.EventCodeElapsedTimes_28         ),
            new ModbusRegister("Event Code Elapsed Times 29"                                     , (int)RegisterAddress.EventCodeElapsedTimes_29         ),                                      
            new ModbusRegister("Event Code Elapsed Times 30"                                     , (int)RegisterAddress.EventCodeElapsedTimes_30         ),
            new ModbusRegister("Event Code Elapsed Times 31"                                     , (int)RegisterAddress.EventCodeElapsedTimes_31         ),
            new ModbusRegister("Event Code Elapsed Times 32"                                     , (int)RegisterAddress.EventCodeElapsedTimes_32         ),
            new ModbusRegister("Event Code Elapsed Times 33"                                     , (int)RegisterAddress.EventCodeElapsedTimes_33         ),
            new ModbusRegister("Event Code Elapsed Times 34"                                     , (int)RegisterAddress.EventCodeElapsedTimes_34         ),
            new ModbusRegister("Event Code Elapsed Times 35"                                     , (int)RegisterAddress.EventCodeElapsedTimes_35         ),
            new ModbusRegister("Event Code Elapsed Times 36"                                     , (int)RegisterAddress.EventCodeElapsedTimes_36         ),
            new ModbusRegister("Event Code Elapsed Times 37"                                     , (int)RegisterAddress.EventCodeElapsedTimes_37         ),
            new ModbusRegister("Event Code Elapsed Times 38"                                     , (int)RegisterAddress.EventCodeElapsedTimes_38         ),
            new ModbusRegister("Event Code Elapsed Times 39"                                     , (int)RegisterAddress.EventCodeElapsedTimes_39         ),                                      
            new ModbusRegister("Event Code Elapsed Times 40"                                     , (int)RegisterAddress.EventCodeElapsedTimes_40         ),
            new ModbusRegister("Event Code Elapsed Times 41"                                     , (int)RegisterAddress.EventCodeElapsedTimes_41         ),
            new ModbusRegister("Event Code Elapsed Times 42"                                     , (int)RegisterAddress.EventCodeElapsedTimes_42         ),
            new ModbusRegister("Event Code Elapsed Times 43"                                     , (int)RegisterAddress.EventCodeElapsedTimes_43         ),
            new ModbusRegister("Event Code Elapsed Times 44"                                     , (int)RegisterAddress.EventCodeElapsedTimes_44         ),
            new ModbusRegister("Event Code Elapsed Times 45"                                     , (int)RegisterAddress.EventCodeElapsedTimes_45         ),
            new ModbusRegister("Event Code Elapsed Times 46"                                     , (int)RegisterAddress.EventCodeElapsedTimes_46         ),
            new ModbusRegister("Event Code Elapsed Times 47"                                     , (int)RegisterAddress.EventCodeElapsedTimes_47         ),
            new ModbusRegister("Event Code Elapsed Times 48"                                     , (int)RegisterAddress.EventCodeElapsedTimes_48         ),
            new ModbusRegister("Event Code Elapsed Times 49"                                     , (int)RegisterAddress.EventCodeElapsedTimes_49         ),                                      
            new ModbusRegister("Event Code Elapsed Times 50"                                     , (int)RegisterAddress.EventCodeElapsedTimes_50         ),
            new ModbusRegister("Event Code Elapsed Times 51"                                     , (int)RegisterAddress.EventCodeElapsedTimes_51         ),
            new ModbusRegister("Event Code Elapsed Times 52"                                     , (int)RegisterAddress.EventCodeElapsedTimes_52         ),
            new ModbusRegister("Event Code Elapsed Times 53"                                     , (int)RegisterAddress.EventCodeElapsedTimes_53         ),
            new ModbusRegister("Event Code Elapsed Times 54"                                     , (int)RegisterAddress.EventCodeElapsedTimes_54         ),
            new ModbusRegister("Event Code Elapsed Times 55"                                     , (int)RegisterAddress.EventCodeElapsedTimes_55         ),
            new ModbusRegister("Event Code Elapsed Times 56"                                     , (int)RegisterAddress.EventCodeElapsedTimes_56         ),
            new ModbusRegister("Event Code Elapsed Times 57"                                     , (int)RegisterAddress.EventCodeElapsedTimes_57         ),
            new ModbusRegister("Event Code Elapsed Times 58"                                     , (int)RegisterAddress.EventCodeElapsedTimes_58         ),
            new ModbusRegister("Event Code Elapsed Times 59"                                     , (int)RegisterAddress.EventCodeElapsedTimes_59         ),                                      
            new ModbusRegister("Event Code Elapsed Times 60"                                     , (int)RegisterAddress.EventCodeElapsedTimes_60         ),
            new ModbusRegister("Event Code Elapsed Times 61"                                     , (int)RegisterAddress.EventCodeElapsedTimes_61         ),
            new ModbusRegister("Event Code 1"                                                    , (int)RegisterAddress.EventCode_1            ),
            new ModbusRegister("Event Code 2"                                                    , (int)RegisterAddress.EventCode_2            ),
            new ModbusRegister("Event Code 3"                                                    , (int)RegisterAddress.EventCode_3            ),
            new ModbusRegister("Event Code 4"                                                    , (int)RegisterAddress.EventCode_4            ),
            new ModbusRegister("Event Code 5"                                                    , (int)RegisterAddress.EventCode_5            ),
            new ModbusRegister("Event Code 6"                                                    , (int)RegisterAddress.EventCode_6            ),
            new ModbusRegister("Event Code 7"                                                    , (int)RegisterAddress.EventCode_7            ),
            new ModbusRegister("Event Code 8"                                                    , (int)RegisterAddress.EventCode_8            ),
            new ModbusRegister("Event Code 9"                                                    , (int)RegisterAddress.EventCode_9            ),
            new ModbusRegister("Event Code 10"                                                   , (int)RegisterAddress.EventCode_10           ),
            new ModbusRegister("Event Code 11"                                                   , (int)RegisterAddress.EventCode_11           ),
            new ModbusRegister("Event Code 12"                                                   , (int)RegisterAddress.EventCode_12           ),
            new ModbusRegister("Event Code 13"                                                   , (int)RegisterAddress.EventCode_13           ),
            new ModbusRegister("Event Code 14"                                                   , (int)RegisterAddress.EventCode_14           ),
            new ModbusRegister("Event Code 15"                                                   , (int)RegisterAddress.EventCode_15           ),
            new ModbusRegister("Event Code 16"                                                   , (int)RegisterAddress.EventCode_16           ),
            new ModbusRegister("Event Code 17"                                                   , (int)RegisterAddress.EventCode_17           ),
            new ModbusRegister("Event Code 18"                                                   , (int)RegisterAddress.EventCode_18           ),
            new ModbusRegister("Event Code 19"                                                   , (int)RegisterAddress.EventCode_19           ),
            new ModbusRegister("Event Code 20"                                                   , (int)RegisterAddress.EventCode_20           ),
            new ModbusRegister("Event Code 21"                                                   , (int)RegisterAddress.EventCode_21           ),
            new ModbusRegister("Event Code 22"                                                   , (int)RegisterAddress.EventCode_22           ),
            new ModbusRegister("Event Code 23"                                                   , (int)RegisterAddress.EventCode_23           ),
            new ModbusRegister("Event Code 24"                                                   , (int)RegisterAddress.EventCode_24           ),
            new ModbusRegister("Event Code 25"                                                   , (int)RegisterAddress.EventCode_25           ),
            new ModbusRegister("Event Code 26"                                                   , (int)RegisterAddress.EventCode_26           ),
            new ModbusRegister("Event Code 27"                                                   , (int)RegisterAddress.EventCode_27           ),
            new ModbusRegister("Event Code 28"                                                   , (int)RegisterAddress.EventCode_28           ),
            new ModbusRegister("Event Code 29"                                                   , (int)RegisterAddress.EventCode_29           ),
            new ModbusRegister("Event Code 30"                                                   , (int)RegisterAddress.EventCode_30           ),
            new ModbusRegister("Event Code 31"                                                   , (int)RegisterAddress.EventCode_31           ),
            new ModbusRegister("Event Code 32"                                                   , (int)RegisterAddress.EventCode_32           ),
            new ModbusRegister("Event Code 33"                                                   , (int)RegisterAddress.EventCode_33           ),
            new ModbusRegister("Event Code 34"                                                   , (int)RegisterAddress.EventCode_34           ),
            new ModbusRegister("Event Code 35"                                                   , (int)RegisterAddress.EventCode_35           ),
            new ModbusRegister("Event Code 36"                                                   , (int)RegisterAddress.EventCode_36           ),
            new ModbusRegister("Event Code 37"                                                   , (int)RegisterAddress.EventCode_37           ),
            new ModbusRegister("Event Code 38"                                                   , (int)RegisterAddress.EventCode_38           ),
            new ModbusRegister("Event Code 39"                                                   , (int)RegisterAddress.EventCode_39           ),
            new ModbusRegister("Event Code 40"                                                   , (int)RegisterAddress.EventCode_40           ),
            new ModbusRegister("Event Code 41"                                                   , (int)RegisterAddress.EventCode_41           ),
            new ModbusRegister("Event Code 42"                                                   , (int)RegisterAddress.EventCode_42           ),
            new ModbusRegister("Event Code 43"                                                   , (int)RegisterAddress.EventCode_43           ),
            new ModbusRegister("Event Code 44"                                                   , (int)RegisterAddress.EventCode_44           ),
            new ModbusRegister("Event Code 45"                                                   , (int)RegisterAddress.EventCode_45           ),
            new ModbusRegister("Event Code 46"                                                   , (int)RegisterAddress.EventCode_46           ),
            new ModbusRegister("Event Code 47"                                                   , (int)RegisterAddress.EventCode_47           ),
            new ModbusRegister("Event Code 48"                                                   , (int)RegisterAddress.EventCode_48           ),
            new ModbusRegister("Event Code 49"                                                   , (int)RegisterAddress.EventCode_49           ),
            new ModbusRegister("Event Code 50"                                                   , (int)RegisterAddress.EventCode_50           ),
            new ModbusRegister("Event Code 51"                                                   , (int)RegisterAddress.EventCode_51           ),
            new ModbusRegister("Event Code 52"                                                   , (int)RegisterAddress.EventCode_52           ),
            new ModbusRegister("Event Code 53"                                                   , (int)RegisterAddress.EventCode_53           ),
            new ModbusRegister("Event Code 54"                                                   , (int)RegisterAddress.EventCode_54           ),
            new ModbusRegister("Event Code 55"                                                   , (int)RegisterAddress.EventCode_55           ),
            new ModbusRegister("Event Code 56"                                                   , (int)RegisterAddress.EventCode_56           ),
            new ModbusRegister("Event Code 57"                                                   , (int)RegisterAddress.EventCode_57           ),
            new ModbusRegister("Event Code 58"                                                   , (int)RegisterAddress.EventCode_58           ),
            new ModbusRegister("Event Code 59"                                                   , (int)RegisterAddress.EventCode_59           ),
            new ModbusRegister("Event Code 60"                                                   , (int)RegisterAddress.EventCode_60           ),
            new ModbusRegister("Event Code 61"                                                   , (int)RegisterAddress.EventCode_61           ),

            new ModbusRegister("Err Cnt Fwr1"                                                    , (int)RegisterAddress.ComErrCnt_Fwr1                   ),
            new ModbusRegister("Err Cnt Fwr2"                                                    , (int)RegisterAddress.ComErrCnt_Fwr2                   ),
            new ModbusRegister("Err Cnt Fwr3"                                                    , (int)RegisterAddress.ComErrCnt_Fwr3                   ),
            new ModbusRegister("Err Cnt Fwr4"                                                    , (int)RegisterAddress.ComErrCnt_Fwr4                   ),
            new ModbusRegister("Err Cnt Fwr5"                                                    , (int)RegisterAddress.ComErrCnt_Fwr5                   ),
            new ModbusRegister("Err Cnt Fwr6"                                                    , (int)RegisterAddress.ComErrCnt_Fwr6                   ),
            new ModbusRegister("Err Cnt Fwr7"                                                    , (int)RegisterAddress.ComErrCnt_Fwr7                   ),
            new ModbusRegister("Err Cnt Fwr8"                                                    , (int)RegisterAddress.ComErrCnt_Fwr8                   ),
            new ModbusRegister("Err Cnt Mars1"                                                   , (int)RegisterAddress.ComErrCnt_Mars_1                 ),
            new ModbusRegister("Err Cnt Mars2"                                                   , (int)RegisterAddress.ComErrCnt_Mars_2                 ),
            new ModbusRegister("Err Cnt RC22(1)"                                                 , (int)RegisterAddress.ComErrCnt_RC22_1                 ),
            new ModbusRegister("Err Cnt RC22(2)"                                                 , (int)RegisterAddress.ComErrCnt_RC22_2                 ),
            new ModbusRegister("Err Cnt RC22(3)"                                                 , (int)RegisterAddress.ComErrCnt_RC22_3                 ),
            new ModbusRegister("Err Cnt RC22(4)"                                                 , (int)RegisterAddress.ComErrCnt_RC22_4                 ),
            new ModbusRegister("Com Status RDE300I"                                              , (int)RegisterAddress.ComOverallStatus_RDE300i         ),
            new ModbusRegister("Com Status Mars"                                                 , (int)RegisterAddress.ComOverallStatus_Mars            ),
            new ModbusRegister("Com Status RC22"                                                 , (int)RegisterAddress.ComOverallStatus_RC22            ),


            new ModbusRegister("PN Fwr1"                                                         , (int)RegisterAddress.PN_Fwr1                          ),
            new ModbusRegister("PN Fwr1 Sfx"                                                     , (int)RegisterAddress.PN_Sfx_Fwr1                      ),
            new ModbusRegister("PN Fwr1 Rev"                                                     , (int)RegisterAddress.PN_Rev_Fwr1                      ),
            new ModbusRegister("SN Fwr1"                                                         , (int)RegisterAddress.SN_Fwr1                          ),
            new ModbusRegister("ComboFwv Fwr1"                                                   , (int)RegisterAddress.Combo_Fwv_Fwr1                   ),
            new ModbusRegister("LsFwv Fwr1"                                                      , (int)RegisterAddress.LS_Fwv_Fwr1                      ),
            new ModbusRegister("HsFwv Fwr1"                                                      , (int)RegisterAddress.HS_Fwv_Fwr1                      ),

            new ModbusRegister("PN Fwr2"                                                         , (int)RegisterAddress.PN_Fwr2                          ),
            new ModbusRegister("PN Fwr2 Sfx"                                                     , (int)RegisterAddress.PN_Sfx_Fwr2                      ),
            new ModbusRegister("PN Fwr2 Rev"                                                     , (int)RegisterAddress.PN_Rev_Fwr2                      ),
            new ModbusRegister("SN Fwr2"                                                         , (int)RegisterAddress.SN_Fwr2                          ),
            new ModbusRegister("ComboFwv Fwr2"                                                   , (int)RegisterAddress.Combo_Fwv_Fwr2                   ),
            new ModbusRegister("LsFwv Fwr2"                                                      , (int)RegisterAddress.LS_Fwv_Fwr2                      ),
            new ModbusRegister("HsFwv Fwr2"                                                      , (int)RegisterAddress.HS_Fwv_Fwr2                      ),

            new ModbusRegister("PN Fwr3"                                                         , (int)RegisterAddress.PN_Fwr3                          ),
            new ModbusRegister("PN Fwr3 Sfx"                                                     , (int)RegisterAddress.PN_Sfx_Fwr3                      ),
            new ModbusRegister("PN Fwr3 Rev"                                                     , (int)RegisterAddress.PN_Rev_Fwr3                      ),
            new ModbusRegister("SN Fwr3"                                                         , (int)RegisterAddress.SN_Fwr3                          ),
            new ModbusRegister("ComboFwv Fwr3"                                                   , (int)RegisterAddress.Combo_Fwv_Fwr3                   ),
            new ModbusRegister("LsFwv Fwr3"                                                      , (int)RegisterAddress.LS_Fwv_Fwr3                      ),
            new ModbusRegister("HsFwv Fwr3"                                                      , (int)RegisterAddress.HS_Fwv_Fwr3                      ),

            new ModbusRegister("PN Fwr4"                                                         , (int)RegisterAddress.PN_Fwr4                          ),
            new ModbusRegister("PN Fwr4 Sfx"                                                     , (int)RegisterAddress.PN_Sfx_Fwr4                      ),
            new ModbusRegister("PN Fwr4 Rev"                                                     , (int)RegisterAddress.PN_Rev_Fwr4                      ),
            new ModbusRegister("SN Fwr4"                                                         , (int)RegisterAddress.SN_Fwr4                          ),
            new ModbusRegister("ComboFwv Fwr4"                                                   , (int)RegisterAddress.Combo_Fwv_Fwr4                   ),
            new ModbusRegister("LsFwv Fwr4"                                                      , (int)RegisterAddress.LS_Fwv_Fwr4                      ),
            new ModbusRegister("HsFwv Fwr4"                                                      , (int)RegisterAddress.HS_Fwv_Fwr4                      ),

            new ModbusRegister("PN Fwr5"                                                         , (int)RegisterAddress.PN_Fwr5                          ),
            new ModbusRegister("PN Fwr5 Sfx"                                                     , (int)RegisterAddress.PN_Sfx_Fwr5                      ),
            new ModbusRegister("PN Fwr5 Rev"                                                     , (int)RegisterAddress.PN_Rev_Fwr5                      ),
            new ModbusRegister("SN Fwr5"                                                         , (int)RegisterAddress.SN_Fwr5                          ),
            new ModbusRegister("ComboFwv Fwr5"                                                   , (int)RegisterAddress.Combo_Fwv_Fwr5                   ),
            new ModbusRegister("LsFwv Fwr5"                                                      , (int)RegisterAddress.LS_Fwv_Fwr5                      ),
            new ModbusRegister("HsFwv Fwr5"                                                      , (int)RegisterAddress.HS_Fwv_Fwr5                      ),

            new ModbusRegister("PN Fwr6"                                                         , (int)RegisterAddress.PN_Fwr6                          ),
            new ModbusRegister("PN Fwr6 Sfx"                                                     , (int)RegisterAddress.PN_Sfx_Fwr6                      ),
            new ModbusRegister("PN Fwr6 Rev"                                                     , (int)RegisterAddress.PN_Rev_Fwr6                      ),
            new ModbusRegister("SN Fwr6"                                                         , (int)RegisterAddress.SN_Fwr6                          ),
            new ModbusRegister("ComboFwv Fwr6"                                                   , (int)RegisterAddress.Combo_Fwv_Fwr6                   ),
            new ModbusRegister("LsFwv Fwr6"                                                      , (int)RegisterAddress.LS_Fwv_Fwr6                      ),
            new ModbusRegister("HsFwv Fwr6"                                                      , (int)RegisterAddress.HS_Fwv_Fwr6                      ),

            new ModbusRegister("PN Fwr7"                                                         , (int)RegisterAddress.PN_Fwr7                          ),
            new ModbusRegister("PN Fwr7 Sfx"                                                     , (int)RegisterAddress.PN_Sfx_Fwr7                      ),
            new ModbusRegister("PN Fwr7 Rev"                                                     , (int)RegisterAddress.PN_Rev_Fwr7                      ),
            new ModbusRegister("SN Fwr7"                                                         , (int)RegisterAddress.SN_Fwr7                          ),
            new ModbusRegister("ComboFwv Fwr7"                                                   , (int)RegisterAddress.Combo_Fwv_Fwr7                   ),
            new ModbusRegister("LsFwv Fwr7"                                                      , (int)RegisterAddress.LS_Fwv_Fwr7                      ),
            new ModbusRegister("HsFwv Fwr7"                                                      , (int)RegisterAddress.HS_Fwv_Fwr7                      ),

            new ModbusRegister("PN Fwr8"                                                         , (int)RegisterAddress.PN_Fwr8                          ),
            new ModbusRegister("PN Fwr8 Sfx"                                                     , (int)RegisterAddress.PN_Sfx_Fwr8                      ),
            new ModbusRegister("PN Fwr8 Rev"                                                     , (int)RegisterAddress.PN_Rev_Fwr8                      ),
            new ModbusRegister("SN Fwr8"                                                         , (int)RegisterAddress.SN_Fwr8                          ),
            new ModbusRegister("ComboFwv Fwr8"                                                   , (int)RegisterAddress.Combo_Fwv_Fwr8                   ),
            new ModbusRegister("LsFwv Fwr8"                                                      , (int)RegisterAddress.LS_Fwv_Fwr8                      ),
            new ModbusRegister("HsFwv Fwr8"                                                      , (int)RegisterAddress.HS_Fwv_Fwr8                      ),            


            new ModbusRegister("PN "                                                             , (int)RegisterAddress.PN_Mars_1                        ),
            new ModbusRegister("PN Sfx"                                                          , (int)RegisterAddress.PN_SFX_Mars_1                    ),
            new ModbusRegister("PN Rev"                                                          , (int)RegisterAddress.PN_Rev_Mars_1                    ),
            new ModbusRegister("SN "                                                             , (int)RegisterAddress.SN_Mars_1                        ),
            new ModbusRegister("Firmware Version"                                                , (int)RegisterAddress.Fwv_Mars_1                       ),

            new ModbusRegister("PN "                                                             , (int)RegisterAddress.PN_Mars_2                        ),
            new ModbusRegister("PN Sfx"                                                          , (int)RegisterAddress.PN_SFX_Mars_2                    ),
            new ModbusRegister("PN Rev"                                                          , (int)RegisterAddress.PN_Rev_Mars_2                    ),
            new ModbusRegister("SN "                                                             , (int)RegisterAddress.SN_Mars_2                        ),
            new ModbusRegister("Firmware Version"                                                , (int)RegisterAddress.Fwv_Mars_2                       ),

            new ModbusRegister("PN "                                                             , (int)RegisterAddress.PN_RC22_1                        ),
            new ModbusRegister("PN Sfx"                                                          , (int)RegisterAddress.PN_SFX_RC22_1                    ),
            new ModbusRegister("PN Rev"                                                          , (int)RegisterAddress.PN_Rev_RC22_1                    ),
            new ModbusRegister("SN "                                                             , (int)RegisterAddress.SN_RC22_1                        ),
            new ModbusRegister("Firmware Version"                                                , (int)RegisterAddress.Fwv_RC22_1                       ),

            new ModbusRegister("PN "                                                             , (int)RegisterAddress.PN_RC22_2                        ),
            new ModbusRegister("PN Sfx"                                                          , (int)RegisterAddress.PN_SFX_RC22_2                    ),
            new ModbusRegister("PN Rev"                                                          , (int)RegisterAddress.PN_Rev_RC22_2                    ),
            new ModbusRegister("SN "                                                             , (int)RegisterAddress.SN_RC22_2                        ),
            new ModbusRegister("Firmware Version"                                                , (int)RegisterAddress.Fwv_RC22_2                       ),

            new ModbusRegister("PN "                                                             , (int)RegisterAddress.PN_RC22_3                        ),
            new ModbusRegister("PN Sfx"                                                          , (int)RegisterAddress.PN_SFX_RC22_3                    ),
            new ModbusRegister("PN Rev"                                                          , (int)RegisterAddress.PN_Rev_RC22_3                    ),
            new ModbusRegister("SN "                                                             , (int)RegisterAddress.SN_RC22_3                        ),
            new ModbusRegister("Firmware Version"                                                , (int)RegisterAddress.Fwv_RC22_3                       ),

            new ModbusRegister("PN "                                                             , (int)RegisterAddress.PN_RC22_4                        ),
            new ModbusRegister("PN Sfx"                                                          , (int)RegisterAddress.PN_SFX_RC22_4                    ),
            new ModbusRegister("PN Rev"                                                          , (int)RegisterAddress.PN_Rev_RC22_4                    ),
            new ModbusRegister("SN "                                                             , (int)RegisterAddress.SN_RC22_4                        ),
            new ModbusRegister("Firmware Version"                                                , (int)RegisterAddress.Fwv_RC22_4                       ),



            new ModbusRegister("Serial Number Follower 2"                                        , (int)RegisterAddress.sn_2                             ),
            new ModbusRegister("Serial Number Follower 3"                                        , (int)RegisterAddress.sn_3                             ),
            new ModbusRegister("Serial Number Follower 4"                                        , (int)RegisterAddress.sn_4                             ),

        };

        /// <summary>
        /// local list of measurement register lists
        /// </summary>
        public static readonly List<List<RegisterAddress>> MeasurementRegisters = new List<List<RegisterAddress>>() 
        { 
                new List<RegisterAddress> 
                { 
                    // Each entry of the outer list is one unit's measurement list. Index 0 is this
                    // leader list of 23 addresses; indexes 1 to 5 hold the 18-address lists of
                    // followers F1 to F5, so index k means follower k. The leader list adds the
                    // four front and rear irradiance values and total effective irradiance after
                    // ModIrrandiance_Me. Entries are not evenly spaced: ModTemp_Me at 1023 is
                    // followed by ModPmax_Me at 1031, which passes over ModTempRtd_Me (1025),
                    // ModTempVoc_Me (1027) and 1029, which no member takes.
                    RegisterAddress.Status_Me                       , 
                    RegisterAddress.EventCode_Me                    , 
                    RegisterAddress.PerfIdxPmax_Me                  , 
                    RegisterAddress.PerfIdxIsc_Me                   , 
                    RegisterAddress.PerfIdxPmaxAvg_Me               , 
                    RegisterAddress.PerfIdxIscAvg_Me                ,
                    RegisterAddress.ModCurrent_Me                   , 
                    RegisterAddress.ModVoltage_Me                   , 
                    RegisterAddress.OutputCurrent_Me                , 
                    RegisterAddress.OutputVoltage_Me                , 
                    RegisterAddress.ModTemp_Me                      , 
                    RegisterAddress.ModPmax_Me                      , 
                    RegisterAddress.ModImp_Me                       , 
                    RegisterAddress.ModVmp_Me                       , 
                    RegisterAddress.ModIsc_Me                       , 
                    RegisterAddress.ModVoc_Me                       , 
                    RegisterAddress.ModIrrandiance_Me               , 
                    RegisterAddress.FrntIrradiance_Uncorr_Me        , 
                    RegisterAddress.FrntIrradiance_Corr_Me          , 
                    RegisterAddress.RearIrradiance_Uncorr_Me        , 
                    RegisterAddress.RearIrradiance_Corr_Me          , 
                    RegisterAddress.TotalEffectiveIrradiance_Me     ,
                    RegisterAddress.Sweep_ID_Me 
                },
                new List<RegisterAddress> 
                { 
                    RegisterAddress.Status_F1                       , 
                    RegisterAddress.EventCode_F1                    , 
                    RegisterAddress.PerfIdxPmax_F1                  , 
                    RegisterAddress.PerfIdxIsc_F1                   , 
                    RegisterAddress.PerfIdxPmaxAvg_F1               , 
                    RegisterAddress.PerfIdxIscAvg_F1                ,
                    RegisterAddress.ModCurrent_F1                   , 
                    RegisterAddress.ModVoltage_F1                   , 
                    RegisterAddress.OutputCurrent_F1                , 
                    RegisterAddress.OutputVoltage_F1                , 
                    RegisterAddress.ModTemp_F1                      , 
                    RegisterAddress.ModPmax_F1                      , 
                    RegisterAddress.ModImp_F1                       , 
                    RegisterAddress.ModVmp_F1                       , 
                    RegisterAddress.ModIsc_F1                       , 
                    RegisterAddress.ModVoc_F1                       , 
                    RegisterAddress.ModIrrandiance_F1               , 
                    RegisterAddress.Sweep_ID_F1 
                },
                new List<RegisterAddress> 
                { 
                    RegisterAddress.Status_F2                       , 
                    RegisterAddress.EventCode_F2                    , 
                    RegisterAddress.PerfIdxPmax_F2                  , 
                    RegisterAddress.PerfIdxIsc_F2                   , 
                    RegisterAddress.PerfIdxPmaxAvg_F2               , 
                    RegisterAddress.PerfIdxIscAvg_F2                ,
                    RegisterAddress.ModCurrent_F2                   , 
                    RegisterAddress.ModVoltage_F2                   , 
                    RegisterAddress.OutputCurrent_F2                , 
                    RegisterAddress.OutputVoltage_F2                , 
                    RegisterAddress.ModTemp_F2                      , 
                    RegisterAddress.ModPmax_F2                      , 
                    RegisterAddress.ModImp_F2                       , 
                    RegisterAddress.ModVmp_F2                       , 
                    RegisterAddress.ModIsc_F2                       , 
                    RegisterAddress.ModVoc_F2                       , 
                    RegisterAddress.ModIrrandiance_F2               , 
                    RegisterAddress.Sweep_ID_F2 
                },
                new List<RegisterAddress> 
                { 
                    RegisterAddress.Status_F3                       , 
                    RegisterAddress.EventCode_F3                    , 
                    RegisterAddress.PerfIdxPmax_F3                  , 
                    RegisterAddress.PerfIdxIsc_F3                   , 
                    RegisterAddress.PerfIdxPmaxAvg_F3               , 
                    RegisterAddress.PerfIdxIscAvg_F3                ,
                    RegisterAddress.ModCurrent_F3                   , 
                    RegisterAddress.ModVoltage_F3                   , 
                    RegisterAddress.OutputCurrent_F3                , 
                    RegisterAddress.OutputVoltage_F3                , 
                    RegisterAddress.ModTemp_F3                      , 
                    RegisterAddress.ModPmax_F3                      , 
                    RegisterAddress.ModImp_F3                       , 
                    RegisterAddress.ModVmp_F3                       , 
                    RegisterAddress.ModIsc_F3                       , 
                    RegisterAddress.ModVoc_F3                       , 
                    RegisterAddress.ModIrrandiance_F3               , 
                    RegisterAddress.Sweep_ID_F3 
                },
                new List<RegisterAddress> 
                { 
                    RegisterAddress.Status_F4                       , 
                    RegisterAddress.EventCode_F4                    , 
                    RegisterAddress.PerfIdxPmax_F4                  , 
                    RegisterAddress.PerfIdxIsc_F4                   , 
                    RegisterAddress.PerfIdxPmaxAvg_F4               , 
                    RegisterAddress.PerfIdxIscAvg_F4                ,
                    RegisterAddress.ModCurrent_F4                   , 
                    RegisterAddress.ModVoltage_F4                   , 
                    RegisterAddress.OutputCurrent_F4                , 
                    RegisterAddress.OutputVoltage_F4                , 
                    RegisterAddress.ModTemp_F4                      , 
                    RegisterAddress.ModPmax_F4                      , 
                    RegisterAddress.ModImp_F4                       , 
                    RegisterAddress.ModVmp_F4                       , 
                    RegisterAddress.ModIsc_F4                       , 
                    RegisterAddress.ModVoc_F4                       , 
                    RegisterAddress.ModIrrandiance_F4               , 
                    RegisterAddress.Sweep_ID_F4 
                },
                new List<RegisterAddress> 
                { 
                    RegisterAddress.Status_F5                       , 
                    RegisterAddress.EventCode_F5                    , 
                    RegisterAddress.PerfIdxPmax_F5                  , 
                    RegisterAddress.PerfIdxIsc_F5                   , 
                    RegisterAddress.PerfIdxPmaxAvg_F5               , 
                    RegisterAddress.PerfIdxIscAvg_F5                ,
                    RegisterAddress.ModCurrent_F5                   , 
                    RegisterAddress.ModVoltage_F5                   , 
                    RegisterAddress.OutputCurrent_F5                , 
                    RegisterAddress.OutputVoltage_F5                , 
                    RegisterAddress.ModTemp_F5                      , 
                    RegisterAddress.ModPmax_F5                      , 
                    RegisterAddress.ModImp_F5                       , 
                    RegisterAddress.ModVmp_F5                       , 
                    RegisterAddress.ModIsc_F5                       , 
                    RegisterAddress.ModVoc_F5                       , 
                    RegisterAddress.ModIrrandiance_F5               , 
                    RegisterAddress.Sweep_ID_F5 
                }
        };



        /// <summary>
        /// local list of measurement register lists
        /// </summary>
        public static readonly List<List<RegisterAddress>> Mars_MeasurementsRegisters = new List<List<RegisterAddress>>()
        {
                new List<RegisterAddress>
                {
                    // Each Mars unit gets a one-address list, so the outer index is the unit
                    // number minus one. Index 0 reads Tloss_Mars1 at 10001 and index 1 reads
                    // Tloss_Mars2 at 11001. Wrapping single addresses in inner lists keeps the
                    // same List<List<RegisterAddress>> shape as MeasurementRegisters.
                    RegisterAddress.Tloss_Mars1
                },
                new List<RegisterAddress>
                {
                    RegisterAddress.Tloss_Mars2
                }
        }
        /// <summary>
        /// The semicolon that ends the Mars list shares this line with the doc comment of
        /// RC22_MeasurementsRegisters. Moving that doc comment onto its own line must leave the
        /// semicolon behind to close the first declaration.
        /// </summary>
        ;/// <summary>
        /// local list of measurement register lists
        /// </summary>
        public static readonly List<List<RegisterAddress>> RC22_MeasurementsRegisters = new List<List<RegisterAddress>>()
        {
                new List<RegisterAddress>
                {
                    // Holds four single-address lists, one per RC22 unit: index k−1 reads unit k
                    // at 12001, 13001, 14001 and 15001, one address per 1000-wide block. The
                    // trailing comma after each lone element is allowed in a C# collection
                    // initializer and adds no entry.
                    RegisterAddress.Irradiance_RC22_1,
                },
                new List<RegisterAddress>
                {
                    RegisterAddress.Irradiance_RC22_2,
                },
                new List<RegisterAddress>
                {
                    RegisterAddress.Irradiance_RC22_3,
                },
                new List<RegisterAddress>
                {
                    RegisterAddress.Irradiance_RC22_4,
                }
        };

        /// <summary>
        /// local list of configuration registers
        /// </summary>
        public static readonly List<RegisterAddress> CfgRegisters = new List<RegisterAddress>()
        {
                    RegisterAddress.DeviceConfig,
                    RegisterAddress.SystemConfig,
                    RegisterAddress.NumRde300iFollowers,
                    RegisterAddress.NumMarsFwrs,
                    RegisterAddress.NumRC22Fwrs,
                    RegisterAddress.reservedCfg1,
                    RegisterAddress.reservedCfg2,
                    RegisterAddress.reservedCfg3,
                    RegisterAddress.reservedCfg4,
                    RegisterAddress.IvTriggerMode,
                    RegisterAddress.FullSweepPeriod,
                    RegisterAddress.MiniSweepPeriod,
                    RegisterAddress.FullSweepsEnable,
                    RegisterAddress.MiniSweepsEnable,
                    RegisterAddress.ModTempMode,
                    RegisterAddress.PerfIdxAvgingTime,
                    RegisterAddress.IrradianceThreshold,
                    RegisterAddress.CurveEstimateEnable,
                    RegisterAddress.RearIrrUniformityThresh
        };

        /// <summary>
        /// local list of engineering measurement registers
        /// </summary>
        public static readonly List<RegisterAddress> EngineeringMeasurementRegisters = new List<RegisterAddress>()
        {
                    RegisterAddress.ModVoltage_Me,
                    RegisterAddress.ModCurrent_Me,
                    RegisterAddress.OutputCurrent_Me,
                    RegisterAddress.OutputVoltage_Me,
                    RegisterAddress.I_mod_10A,
                    RegisterAddress.I_mod_30A,
		            RegisterAddress.I_string_10A,
		            RegisterAddress.I_string_30A,
		            RegisterAddress.V_mod_250V,
		            RegisterAddress.V_mod_50V,
                    RegisterAddress.V_string_250V,
		            RegisterAddress.V_string_50V,
                    RegisterAddress.I_load_30A,
                    RegisterAddress.Rtd_ohms,
                    RegisterAddress.rtd_temp
        };

        /// <summary>
        /// local list of status registers
        /// </summary>
        public static readonly List<RegisterAddress> StatusRegisters = new List<RegisterAddress>()
        {
                    RegisterAddress.Status_Me,
        };

        /// <summary>
        /// local list of modbus setting registers
        /// </summary>
        public static readonly List<RegisterAddress> ModbusSettingRegisters = new List<RegisterAddress>()
        {
                    RegisterAddress.RTU_BaudRate,
                    RegisterAddress.RTU_Address,
                    RegisterAddress.RTU_Data_Format,
        };

        /// <summary>
        /// local list of device information register lists
        /// </summary>
        public static readonly List<List<RegisterAddress>> DeviceRegisters = new List<List<RegisterAddress>>()
        {
                new List<RegisterAddress>
                        {
                            // Index 0 is this leader list at 50101 to 50113. Index k, for k = 1 to
                            // 8, is follower k's list based at 55001 + 100·(k−1); for example,
                            // follower 3 starts at 55201. All nine lists hold seven addresses in
                            // the same order: part number, suffix, revision, serial number, then
                            // the combo, low-side and high-side firmware revisions. Position p
                            // therefore names the same field for every unit.
                            // RefreshFirmwareRevsion at 50115, right after this block, is not
                            // listed.
                            RegisterAddress.PartNumber,
                            RegisterAddress.PartNumberSuffix,
                            RegisterAddress.PartRevision,
                            RegisterAddress.SerialNumber,
                            RegisterAddress.FirmwareRevisionCombo,
                            RegisterAddress.FirmwareRevisionLowSide,
                            RegisterAddress.FirmwareRevisionHighSide,
                        },
                new List<RegisterAddress>
                {
                            RegisterAddress.PN_Fwr1,
                            RegisterAddress.PN_Sfx_Fwr1,
                            RegisterAddress.PN_Rev_Fwr1,
                            RegisterAddress.SN_Fwr1,
                            RegisterAddress.Combo_Fwv_Fwr1,
                            RegisterAddress.LS_Fwv_Fwr1,
                            RegisterAddress.HS_Fwv_Fwr1,
                },
                new List<RegisterAddress>
                {
                            RegisterAddress.PN_Fwr2,
                            RegisterAddress.PN_Sfx_Fwr2,
                            RegisterAddress.PN_Rev_Fwr2,
                            RegisterAddress.SN_Fwr2,
                            RegisterAddress.Combo_Fwv_Fwr2,
                            RegisterAddress.LS_Fwv_Fwr2,
                            RegisterAddress.HS_Fwv_Fwr2,
                },
                new List<RegisterAddress>
                {
                            RegisterAddress.PN_Fwr3,
                            RegisterAddress.PN_Sfx_Fwr3,
                            RegisterAddress.PN_Rev_Fwr3,
                            RegisterAddress.SN_Fwr3,
                            RegisterAddress.Combo_Fwv_Fwr3,
                            RegisterAddress.LS_Fwv_Fwr3,
                            RegisterAddress.HS_Fwv_Fwr3,
                },
                new List<RegisterAddress>
                {
                            RegisterAddress.PN_Fwr4,
                            RegisterAddress.PN_Sfx_Fwr4,
                            RegisterAddress.PN_Rev_Fwr4,
                            RegisterAddress.SN_Fwr4,
                            RegisterAddress.Combo_Fwv_Fwr4,
                            RegisterAddress.LS_Fwv_Fwr4,
                            RegisterAddress.HS_Fwv_Fwr4,
                },
                new List<RegisterAddress>
                {
                            RegisterAddress.PN_Fwr5,
                            RegisterAddress.PN_Sfx_Fwr5,
                            RegisterAddress.PN_Rev_Fwr5,
                            RegisterAddress.SN_Fwr5,
                            RegisterAddress.Combo_Fwv_Fwr5,
                            RegisterAddress.LS_Fwv_Fwr5,
                            RegisterAddress.HS_Fwv_Fwr5,
                },
                new List<RegisterAddress>
                {
                            RegisterAddress.PN_Fwr6,
                            RegisterAddress.PN_Sfx_Fwr6,
                            RegisterAddress.PN_Rev_Fwr6,
                            RegisterAddress.SN_Fwr6,
                            RegisterAddress.Combo_Fwv_Fwr6,
                            RegisterAddress.LS_Fwv_Fwr6,
                            RegisterAddress.HS_Fwv_Fwr6,
                },
                new List<RegisterAddress>
                {
                            RegisterAddress.PN_Fwr7,
                            RegisterAddress.PN_Sfx_Fwr7,
                            RegisterAddress.PN_Rev_Fwr7,
                            RegisterAddress.SN_Fwr7,
                            RegisterAddress.Combo_Fwv_Fwr7,
                            RegisterAddress.LS_Fwv_Fwr7,
                            RegisterAddress.HS_Fwv_Fwr7,
                },
                new List<RegisterAddress>
                {
                            RegisterAddress.PN_Fwr8,
                            RegisterAddress.PN_Sfx_Fwr8,
                            RegisterAddress.PN_Rev_Fwr8,
                            RegisterAddress.SN_Fwr8,
                            RegisterAddress.Combo_Fwv_Fwr8,
                            RegisterAddress.LS_Fwv_Fwr8,
                            RegisterAddress.HS_Fwv_Fwr8,
                },
        };

        /// <summary>
        /// Holds two five-address lists: index 0 for Mars unit 1 based at 55801 and index 1 for
        /// unit 2 based at 55901. Each runs part number, suffix, revision, serial number, firmware
        /// version. There are no combo, low-side or high-side entries, so positions 4 to 6 of a
        /// DeviceRegisters list have no counterpart here, and position 4 means firmware version in
        /// this list but combo firmware there.
        /// </summary>
        public static readonly List<List<RegisterAddress>> MarsDeviceInfo = new List<List<RegisterAddress>>()
        {
            new List<RegisterAddress>
            {
                        // Unit 1's five values fill 55801 to 55809, two apart. Unit 2 repeats the
                        // same offsets 100 higher, so Fwv_Mars_2 = 55901 + 8 = 55909.
                        RegisterAddress.PN_Mars_1,
                        RegisterAddress.PN_SFX_Mars_1,
                        RegisterAddress.PN_Rev_Mars_1,
                        RegisterAddress.SN_Mars_1,
                        RegisterAddress.Fwv_Mars_1,
            },
            new List<RegisterAddress>
            {
                        RegisterAddress.PN_Mars_2,
                        RegisterAddress.PN_SFX_Mars_2,
                        RegisterAddress.PN_Rev_Mars_2,
                        RegisterAddress.SN_Mars_2,
                        RegisterAddress.Fwv_Mars_2,
            },
        };


        /// <summary>
        /// Holds four five-address lists, index k−1 for RC22 unit k, in the same field order as
        /// MarsDeviceInfo. Their bases are 56001, 56101, 56201 and 56301, so unit k's list starts
        /// at 56001 + 100·(k−1).
        /// </summary>
        public static readonly List<List<RegisterAddress>> RC22DeviceInfo = new List<List<RegisterAddress>>()
        {
            new List<RegisterAddress>
            {
                        // Unit 1's values fill 56001 to 56009. Every unit's firmware version is
                        // its base + 8; for unit 4 that is 56301 + 8 = 56309.
                        RegisterAddress.PN_RC22_1,
                        RegisterAddress.PN_SFX_RC22_1,
                        RegisterAddress.PN_Rev_RC22_1,
                        RegisterAddress.SN_RC22_1,
                        RegisterAddress.Fwv_RC22_1,
            },
            new List<RegisterAddress>
            {
                        RegisterAddress.PN_RC22_2,
                        RegisterAddress.PN_SFX_RC22_2,
                        RegisterAddress.PN_Rev_RC22_2,
                        RegisterAddress.SN_RC22_2,
                        RegisterAddress.Fwv_RC22_2,
            },
            new List<RegisterAddress>
            {
                        RegisterAddress.PN_RC22_3,
                        RegisterAddress.PN_SFX_RC22_3,
                        RegisterAddress.PN_Rev_RC22_3,
                        RegisterAddress.SN_RC22_3,
                        RegisterAddress.Fwv_RC22_3,
            },
            new List<RegisterAddress>
            {
                        RegisterAddress.PN_RC22_4,
                        RegisterAddress.PN_SFX_RC22_4,
                        RegisterAddress.PN_Rev_RC22_4,
                        RegisterAddress.SN_RC22_4,
                        RegisterAddress.Fwv_RC22_4,
            },
        };

        /// <summary>
        /// register entries for reading "virtual" module calibration data
        /// </summary>
        public static readonly List<RegisterAddress> ModuleCalibrationRegisters = new List<RegisterAddress>()
        {
                    RegisterAddress.IrradianceRef,
                   	RegisterAddress.TemperatureRef, 
                    RegisterAddress.PmaxRef,
                    RegisterAddress.IscRef,
                    RegisterAddress.VocRef,
                    RegisterAddress.ImpRef,
                    RegisterAddress.VmpRef,
                    RegisterAddress.PmaxTempCo,
                    RegisterAddress.IscTempCo,
                    RegisterAddress.VocTempCo,
                    RegisterAddress.ImpTempCo,
                    RegisterAddress.VmpTempCo,
                    RegisterAddress.PmaxBifaciality,
                    RegisterAddress.IscBifaciality,
                    RegisterAddress.NormalizationPmax,
                    RegisterAddress.NormalizationIsc
        };

        /// <summary>
        /// register entries for reading follower communication error counts
        /// </summary>
        public static readonly List<RegisterAddress> AuxErrCntRegisters = new List<RegisterAddress> 
        { 
            RegisterAddress.ComErrCnt_Fwr1,
            RegisterAddress.ComErrCnt_Fwr2,
            RegisterAddress.ComErrCnt_Fwr3,
        };

        /// <summary>
        /// register entries for reading event code elapsed times
        /// </summary>
        public static readonly List<RegisterAddress> EventCodeTimesRegisters = new List<RegisterAddress>()
        {                    
            RegisterAddress.EventCodeElapsedTimes_1 ,
            RegisterAddress.EventCodeElapsedTimes_2 ,
            RegisterAddress.EventCodeElapsedTimes_3 ,
            RegisterAddress.EventCodeElapsedTimes_4 ,
            RegisterAddress.EventCodeElapsedTimes_5 ,
            RegisterAddress.EventCodeElapsedTimes_6 ,
            RegisterAddress.EventCodeElapsedTimes_7 ,
            RegisterAddress.EventCodeElapsedTimes_8 ,
            RegisterAddress.EventCodeElapsedTimes_9 ,
            RegisterAddress.EventCodeElapsedTimes_10,
            RegisterAddress.EventCodeElapsedTimes_11,
            RegisterAddress.EventCodeElapsedTimes_12,
            RegisterAddress.EventCodeElapsedTimes_13,
            RegisterAddress.EventCodeElapsedTimes_14,
            RegisterAddress.EventCodeElapsedTimes_15,
            RegisterAddress.EventCodeElapsedTimes_16,
            RegisterAddress.EventCodeElapsedTimes_17,
            RegisterAddress.EventCodeElapsedTimes_18,
            RegisterAddress.EventCodeElapsedTimes_19,
            RegisterAddress.EventCodeElapsedTimes_20,
            RegisterAddress.EventCodeElapsedTimes_21,
            RegisterAddress.EventCodeElapsedTimes_22,
            RegisterAddress.EventCodeElapsedTimes_23,
            RegisterAddress.EventCodeElapsedTimes_24,
            RegisterAddress.EventCodeElapsedTimes_25,
            RegisterAddress.EventCodeElapsedTimes_26,
            RegisterAddress.EventCodeElapsedTimes_27,
            RegisterAddress.EventCodeElapsedTimes_28,
            RegisterAddress.EventCodeElapsedTimes_29,
            RegisterAddress.EventCodeElapsedTimes_30,
            RegisterAddress.EventCodeElapsedTimes_31,
            RegisterAddress.EventCodeElapsedTimes_32,
            RegisterAddress.EventCodeElapsedTimes_33,
            RegisterAddress.EventCodeElapsedTimes_34,
            RegisterAddress.EventCodeElapsedTimes_35,
            RegisterAddress.EventCodeElapsedTimes_36,
            RegisterAddress.EventCodeElapsedTimes_37,
            RegisterAddress.EventCodeElapsedTimes_38,
            RegisterAddress.EventCodeElapsedTimes_39,
            RegisterAddress.EventCodeElapsedTimes_40,
            RegisterAddress.EventCodeElapsedTimes_41,
            RegisterAddress.EventCodeElapsedTimes_42,
            RegisterAddress.EventCodeElapsedTimes_43,
            RegisterAddress.EventCodeElapsedTimes_44,
            RegisterAddress.EventCodeElapsedTimes_45,
            RegisterAddress.EventCodeElapsedTimes_46,
            RegisterAddress.EventCodeElapsedTimes_47,
            RegisterAddress.EventCodeElapsedTimes_48,
            RegisterAddress.EventCodeElapsedTimes_49,
            RegisterAddress.EventCodeElapsedTimes_50,
            RegisterAddress.EventCodeElapsedTimes_51,
            RegisterAddress.EventCodeElapsedTimes_52,
            RegisterAddress.EventCodeElapsedTimes_53,
            RegisterAddress.EventCodeElapsedTimes_54,
            RegisterAddress.EventCodeElapsedTimes_55,
            RegisterAddress.EventCodeElapsedTimes_56,
            RegisterAddress.EventCodeElapsedTimes_57,
            RegisterAddress.EventCodeElapsedTimes_58,
            RegisterAddress.EventCodeElapsedTimes_59,
            RegisterAddress.EventCodeElapsedTimes_60,
            RegisterAddress.EventCodeElapsedTimes_61,
        };
        /// <summary>
        /// register entries for reading event codes
        /// </summary>
        public static readonly List<RegisterAddress> EventCodeRegisters = new List<RegisterAddress>()
        {
            RegisterAddress.EventCode_1  ,
            RegisterAddress.EventCode_2  ,
            RegisterAddress.EventCode_3  ,
            RegisterAddress.EventCode_4  ,
            RegisterAddress.EventCode_5  ,
            RegisterAddress.EventCode_6  ,
            RegisterAddress.EventCode_7  ,
            RegisterAddress.EventCode_8  ,
            RegisterAddress.EventCode_9  ,
            RegisterAddress.EventCode_10 ,
            RegisterAddress.EventCode_11 ,
            RegisterAddress.EventCode_12 ,
            RegisterAddress.EventCode_13 ,
            RegisterAddress.EventCode_14 ,
            RegisterAddress.EventCode_15 ,
            RegisterAddress.EventCode_16 ,
            RegisterAddress.EventCode_17 ,
            RegisterAddress.EventCode_18 ,
            RegisterAddress.EventCode_19 ,
            RegisterAddress.EventCode_20 ,
            RegisterAddress.EventCode_21 ,
            RegisterAddress.EventCode_22 ,
            RegisterAddress.EventCode_23 ,
            RegisterAddress.EventCode_24 ,
            RegisterAddress.EventCode_25 ,
            RegisterAddress.EventCode_26 ,
            RegisterAddress.EventCode_27 ,
            RegisterAddress.EventCode_28 ,
            RegisterAddress.EventCode_29 ,
            RegisterAddress.EventCode_30 ,
            RegisterAddress.EventCode_31 ,
            RegisterAddress.EventCode_32 ,
            RegisterAddress.EventCode_33 ,
            RegisterAddress.EventCode_34 ,
            RegisterAddress.EventCode_35 ,
            RegisterAddress.EventCode_36 ,
            RegisterAddress.EventCode_37 ,
            RegisterAddress.EventCode_38 ,
            RegisterAddress.EventCode_39 ,
            RegisterAddress.EventCode_40 ,
            RegisterAddress.EventCode_41 ,
            RegisterAddress.EventCode_42 ,
            RegisterAddress.EventCode_43 ,
            RegisterAddress.EventCode_44 ,
            RegisterAddress.EventCode_45 ,
            RegisterAddress.EventCode_46 ,
            RegisterAddress.EventCode_47 ,
            RegisterAddress.EventCode_48 ,
            RegisterAddress.EventCode_49 ,
            RegisterAddress.EventCode_50 ,
            RegisterAddress.EventCode_51 ,
            RegisterAddress.EventCode_52 ,
            RegisterAddress.EventCode_53 ,
            RegisterAddress.EventCode_54 ,
            RegisterAddress.EventCode_55 ,
            RegisterAddress.EventCode_56 ,
            RegisterAddress.EventCode_57 ,
            RegisterAddress.EventCode_58 ,
            RegisterAddress.EventCode_59 ,
            RegisterAddress.EventCode_60 ,
            RegisterAddress.EventCode_61 ,
        };

        /// <summary>
        /// register addresses
        /// </summary>
        public enum RegisterAddress
        {
            // start at empty
            Empty  = 0,

            // commands
            IvTrigger              = 101,
            /// <summary>
            /// Sits two above IvTrigger (101) in the command range below the leader block.
            /// CommRegisters.MEAS_NORM_COMMAND_PULSE is cast from this value, so writing that
            /// command name reaches address 103.
            /// </summary>
            NormTrigger            = 103,

            // leader register map
            Status_Me              = 1001,
            /// <summary>
            /// Each unit block uses the same offsets from its Status address; this one is Status_Me
            /// + 2. Nothing takes 1005, so the performance indexes start at offset 6 (1007). Every
            /// follower repeats these offsets 1000·k higher: EventCode_F1 is 2003 and EventCode_F8
            /// is 9003.
            /// </summary>
            EventCode_Me           = 1003,
            /// <summary>
            /// MEAS_P_OUTPUT in the alias section has this same value, 1007, so reads through
            /// either name reach one address. It is index 2 in every list of MeasurementRegisters.
            /// </summary>
            PerfIdxPmax_Me         = 1007,
            /// <summary>
            /// MEAS_I_OUTPUT aliases this address, 1009. Offset 8 from Status_Me is index 3 in the
            /// leader measurement list.
            /// </summary>
            PerfIdxIsc_Me          = 1009,
            /// <summary>
            /// Offset 10. With PerfIdxIscAvg_Me at 1013 it closes the six status and index values
            /// that open every measurement list, at positions 0 to 5.
            /// </summary>
            PerfIdxPmaxAvg_Me      = 1011,
            /// <summary>
            /// Offset 12. It is the last value before the electrical readings begin at 1015, and
            /// index 5 in every list of MeasurementRegisters.
            /// </summary>
            PerfIdxIscAvg_Me       = 1013,
                                   
            /// <summary>
            /// Appears both at index 6 of the leader measurement list and second in
            /// EngineeringMeasurementRegisters. That list puts ModVoltage_Me first, so it does not
            /// run in address order.
            /// </summary>
            ModCurrent_Me          = 1015,
            /// <summary>
            /// Heads EngineeringMeasurementRegisters even though its address, 1017, is above
            /// ModCurrent_Me at 1015. Code reading that list by position gets voltage before
            /// current.
            /// </summary>
            ModVoltage_Me          = 1017,
            /// <summary>
            /// Third in EngineeringMeasurementRegisters and index 8 in the leader measurement list.
            /// OutputVoltage_Me at 1021 is the only other output reading in either list.
            /// </summary>
            OutputCurrent_Me       = 1019,
            /// <summary>
            /// Offset 20, index 9 in the leader measurement list and fourth in
            /// EngineeringMeasurementRegisters. That list then jumps to the range readings at
            /// 51001.
            /// </summary>
            OutputVoltage_Me       = 1021,
            /// <summary>
            /// Offset 22, index 10 in every measurement list. The next entry in those lists,
            /// ModPmax_Me, is 8 addresses on at 1031.
            /// </summary>
            ModTemp_Me             = 1023,
            /// <summary>
            /// Offset 24. It has a Registers row labelled "Module Temperature RTD (°C)" but appears
            /// in none of the grouped lists in this class.
            /// </summary>
            ModTempRtd_Me          = 1025,
            /// <summary>
            /// Offset 26, likewise only in Registers. No member takes 1029, so the next value
            /// starts at 1031.
            /// </summary>
            ModTempVoc_Me          = 1027,
            /// <summary>
            /// MEAS_PMP aliases this address, 1031. Offset 30, index 11 in every measurement list.
            /// </summary>
            ModPmax_Me             = 1031,
            /// <summary>
            /// Offset 32, index 12. It is paired with ModVmp_Me at 1035 as the current and voltage
            /// at the maximum-power point that the labels "Module Imp (A)" and "Module Vmp (V)"
            /// name.
            /// </summary>
            ModImp_Me              = 1033,
            /// <summary>
            /// Offset 34, index 13 in the measurement lists.
            /// </summary>
            ModVmp_Me              = 1035,
            /// <summary>
            /// MEAS_Isc aliases this address, 1037. Offset 36, index 14.
            /// </summary>
            ModIsc_Me              = 1037,
            /// <summary>
            /// Offset 38, index 15. It is the last of the five curve parameters that run from 1031
            /// to 1039.
            /// </summary>
            ModVoc_Me              = 1039,
            /// <summary>
            /// Offset 40, index 16. This is the last position where leader and follower measurement
            /// lists name the same quantity. After it the leader list continues with the irradiance
            /// values at 1043 to 1051, while follower lists go straight to Sweep_ID.
            /// </summary>
            ModIrrandiance_Me      = 1041,
            /// <summary>
            /// First of the five irradiance values that only the leader's measurement list reads.
            /// Each follower block defines the same offset, for example 2043, and Registers labels
            /// those rows, but no follower measurement list includes them.
            /// </summary>
            FrntIrradiance_Uncorr_Me= 1043,
            /// <summary>
            /// Corrected partner of 1043. Each raw and corrected pair sits two apart: front at 1043
            /// and 1045, rear at 1047 and 1049.
            /// </summary>
            FrntIrradiance_Corr_Me = 1045,
            /// <summary>
            /// Offset 46, index 19 in the leader measurement list, between the corrected front
            /// value at 18 and the corrected rear value at 20.
            /// </summary>
            RearIrradiance_Uncorr_Me= 1047,
            /// <summary>
            /// Offset 48, index 20 in the leader measurement list.
            /// </summary>
            RearIrradiance_Corr_Me = 1049,
            /// <summary>
            /// Index 21, the last irradiance value in the leader's measurement list. The next
            /// address, CumulativeIrradiance_Me at 1053, is in no grouped list.
            /// </summary>
            TotalEffectiveIrradiance_Me= 1051,
            /// <summary>
            /// Offset 52, which every follower block repeats (2053 to 9053). Its Registers label
            /// gives the unit as Whr/m^2, where the other irradiance rows use W/m².
            /// </summary>
            CumulativeIrradiance_Me= 1053,
            /// <summary>
            /// Final entry of every inner list in MeasurementRegisters: index 22 in the leader's
            /// list and index 17 in each follower's. Position Count − 1 therefore holds the sweep
            /// ID in all six lists.
            /// </summary>
            Sweep_ID_Me            = 1055,
            /// <summary>
            /// Offset 56. In Registers the leader rows list the two resistances before "Sweep I.D",
            /// although the address order is Sweep_ID_Me (1055), then 1057, then 1059.
            /// </summary>
            Rshunt_Me              = 1057,
            /// <summary>
            /// Last value of the leader block, offset 58. Nothing is defined from 1061 until the IV
            /// curve points at 1123.
            /// </summary>
            Rseries_Me             = 1059,
                                   
            /// <summary>
            /// The 100 voltage points follow IvCurveVoltages_n = 1121 + 2n, so point 1 is 1123 and
            /// point 100 is 1321. The currents follow at 1321 + 2n, which puts each point's current
            /// exactly 200 above its voltage. V_Curve1_VoltsStart aliases this first address.
            /// </summary>
            IvCurveVoltages_1      = 1123,
            IvCurveVoltages_2      = 1125,
            IvCurveVoltages_3      = 1127,
            IvCurveVoltages_4      = 1129,
            IvCurveVoltages_5      = 1131,
            IvCurveVoltages_6      = 1133,
            IvCurveVoltages_7      = 1135,
            IvCurveVoltages_8      = 1137,
            IvCurveVoltages_9      = 1139,
            /// <summary>
            /// Point 10 is 1121 + 2·10 = 1141. Its current, IvCurveCurrents_10, is 1141 + 200 =
            /// 1341.
            /// </summary>
            IvCurveVoltages_10     = 1141,
            IvCurveVoltages_11     = 1143,
            IvCurveVoltages_12     = 1145,
            IvCurveVoltages_13     = 1147,
            IvCurveVoltages_14     = 1149,
            IvCurveVoltages_15     = 1151,
            IvCurveVoltages_16     = 1153,
            IvCurveVoltages_17     = 1155,
            IvCurveVoltages_18     = 1157,
            IvCurveVoltages_19     = 1159,
            /// <summary>
            /// Going back from address to point: n = (address − 1121) / 2, so (1161 − 1121) / 2 =
            /// 20.
            /// </summary>
            IvCurveVoltages_20     = 1161,
            IvCurveVoltages_21     = 1163,
            IvCurveVoltages_22     = 1165,
            IvCurveVoltages_23     = 1167,
            IvCurveVoltages_24     = 1169,
            IvCurveVoltages_25     = 1171,
            IvCurveVoltages_26     = 1173,
            IvCurveVoltages_27     = 1175,
            IvCurveVoltages_28     = 1177,
            IvCurveVoltages_29     = 1179,
            /// <summary>
            /// Point 30 is 1121 + 60 = 1181. The Registers row for it is labelled "IV Curve V pt
            /// 30", so label number and n agree.
            /// </summary>
            IvCurveVoltages_30     = 1181,
            IvCurveVoltages_31     = 1183,
            IvCurveVoltages_32     = 1185,
            IvCurveVoltages_33     = 1187,
            IvCurveVoltages_34     = 1189,
            IvCurveVoltages_35     = 1191,
            IvCurveVoltages_36     = 1193,
            IvCurveVoltages_37     = 1195,
            IvCurveVoltages_38     = 1197,
            IvCurveVoltages_39     = 1199,
            /// <summary>
            /// Point 40, at 1201, is the first voltage above 1200. The voltages still sit two apart
            /// with no gap from 1123 to 1321.
            /// </summary>
            IvCurveVoltages_40     = 1201,
            IvCurveVoltages_41     = 1203,
            IvCurveVoltages_42     = 1205,
            IvCurveVoltages_43     = 1207,
            IvCurveVoltages_44     = 1209,
            IvCurveVoltages_45     = 1211,
            IvCurveVoltages_46     = 1213,
            IvCurveVoltages_47     = 1215,
            IvCurveVoltages_48     = 1217,
            IvCurveVoltages_49     = 1219,
            /// <summary>
            /// Point 50 is 1121 + 100 = 1221, the middle of the voltage run. Its current sits at
            /// 1421.
            /// </summary>
            IvCurveVoltages_50     = 1221,
            IvCurveVoltages_51     = 1223,
            IvCurveVoltages_52     = 1225,
            IvCurveVoltages_53     = 1227,
            IvCurveVoltages_54     = 1229,
            IvCurveVoltages_55     = 1231,
            IvCurveVoltages_56     = 1233,
            IvCurveVoltages_57     = 1235,
            IvCurveVoltages_58     = 1237,
            IvCurveVoltages_59     = 1239,
            /// <summary>
            /// Point 60 is 1121 + 120 = 1241. Its current partner is IvCurveCurrents_60 at 1441.
            /// </summary>
            IvCurveVoltages_60     = 1241,
            IvCurveVoltages_61     = 1243,
            IvCurveVoltages_62     = 1245,
            IvCurveVoltages_63     = 1247,
            IvCurveVoltages_64     = 1249,
            IvCurveVoltages_65     = 1251,
            IvCurveVoltages_66     = 1253,
            IvCurveVoltages_67     = 1255,
            IvCurveVoltages_68     = 1257,
            IvCurveVoltages_69     = 1259,
            /// <summary>
            /// Point 70 is 1121 + 140 = 1261. The voltage run spans (1321 − 1123) / 2 + 1 = 100
            /// addresses' worth of points.
            /// </summary>
            IvCurveVoltages_70     = 1261,
            IvCurveVoltages_71     = 1263,
            IvCurveVoltages_72     = 1265,
            IvCurveVoltages_73     = 1267,
            IvCurveVoltages_74     = 1269,
            IvCurveVoltages_75     = 1271,
            IvCurveVoltages_76     = 1273,
            IvCurveVoltages_77     = 1275,
            IvCurveVoltages_78     = 1277,
            IvCurveVoltages_79     = 1279,
            /// <summary>
            /// Point 80 is 1121 + 160 = 1281. Its current partner is 1481.
            /// </summary>
            IvCurveVoltages_80     = 1281,
            IvCurveVoltages_81     = 1283,
            IvCurveVoltages_82     = 1285,
            IvCurveVoltages_83     = 1287,
            IvCurveVoltages_84     = 1289,
            IvCurveVoltages_85     = 1291,
            IvCurveVoltages_86     = 1293,
            IvCurveVoltages_87     = 1295,
            IvCurveVoltages_88     = 1297,
            IvCurveVoltages_89     = 1299,
            /// <summary>
            /// Point 90 is 1121 + 180 = 1301. Ten voltage points remain, ending at 1321.
            /// </summary>
            IvCurveVoltages_90     = 1301,
            IvCurveVoltages_91     = 1303,
            IvCurveVoltages_92     = 1305,
            IvCurveVoltages_93     = 1307,
            IvCurveVoltages_94     = 1309,
            IvCurveVoltages_95     = 1311,
            IvCurveVoltages_96     = 1313,
            IvCurveVoltages_97     = 1315,
            IvCurveVoltages_98     = 1317,
            IvCurveVoltages_99     = 1319,
            /// <summary>
            /// Last voltage point: 1121 + 200 = 1321. The very next address, 1323, begins the
            /// currents, so voltages and currents together form one unbroken run of 200 values from
            /// 1123 to 1521.
            /// </summary>
            IvCurveVoltages_100    = 1321,
            /// <summary>
            /// Currents follow IvCurveCurrents_n = 1321 + 2n, starting directly after the last
            /// voltage. I_Curve1_AmpsStart aliases this first address, 1323. NumIvDataPoints at
            /// 50603 is the register labelled "Num IV data pts".
            /// </summary>
            IvCurveCurrents_1     = 1323,
            IvCurveCurrents_2     = 1325,
            IvCurveCurrents_3     = 1327,
            IvCurveCurrents_4     = 1329,
            IvCurveCurrents_5     = 1331,
            IvCurveCurrents_6     = 1333,
            IvCurveCurrents_7     = 1335,
            IvCurveCurrents_8     = 1337,
            IvCurveCurrents_9     = 1339,
            /// <summary>
            /// Point 10's current is 1321 + 20 = 1341, which is 200 above IvCurveVoltages_10 at
            /// 1141.
            /// </summary>
            IvCurveCurrents_10     = 1341,
            IvCurveCurrents_11     = 1343,
            IvCurveCurrents_12     = 1345,
            IvCurveCurrents_13     = 1347,
            IvCurveCurrents_14     = 1349,
            IvCurveCurrents_15     = 1351,
            IvCurveCurrents_16     = 1353,
            IvCurveCurrents_17     = 1355,
            IvCurveCurrents_18     = 1357,
            IvCurveCurrents_19     = 1359,
            /// <summary>
            /// Going back from address to point: n = (address − 1321) / 2, so (1361 − 1321) / 2 =
            /// 20.
            /// </summary>
            IvCurveCurrents_20     = 1361,
            IvCurveCurrents_21     = 1363,
            IvCurveCurrents_22     = 1365,
            IvCurveCurrents_23     = 1367,
            IvCurveCurrents_24     = 1369,
            IvCurveCurrents_25     = 1371,
            IvCurveCurrents_26     = 1373,
            IvCurveCurrents_27     = 1375,
            IvCurveCurrents_28     = 1377,
            IvCurveCurrents_29     = 1379,
            /// <summary>
            /// Point 30's current is 1321 + 60 = 1381. Its voltage is 1181.
            /// </summary>
            IvCurveCurrents_30     = 1381,
            IvCurveCurrents_31     = 1383,
            IvCurveCurrents_32     = 1385,
            IvCurveCurrents_33     = 1387,
            IvCurveCurrents_34     = 1389,
            IvCurveCurrents_35     = 1391,
            IvCurveCurrents_36     = 1393,
            IvCurveCurrents_37     = 1395,
            IvCurveCurrents_38     = 1397,
            IvCurveCurrents_39     = 1399,
            /// <summary>
            /// Point 40's current is 1321 + 80 = 1401.
            /// </summary>
            IvCurveCurrents_40     = 1401,
            IvCurveCurrents_41     = 1403,
            IvCurveCurrents_42     = 1405,
            IvCurveCurrents_43     = 1407,
            IvCurveCurrents_44     = 1409,
            IvCurveCurrents_45     = 1411,
            IvCurveCurrents_46     = 1413,
            IvCurveCurrents_47     = 1415,
            IvCurveCurrents_48     = 1417,
            IvCurveCurrents_49     = 1419,
            /// <summary>
            /// Point 50's current is 1321 + 100 = 1421, paired with the voltage at 1221.
            /// </summary>
            IvCurveCurrents_50     = 1421,
            IvCurveCurrents_51     = 1423,
            IvCurveCurrents_52     = 1425,
            IvCurveCurrents_53     = 1427,
            IvCurveCurrents_54     = 1429,
            IvCurveCurrents_55     = 1431,
            IvCurveCurrents_56     = 1433,
            IvCurveCurrents_57     = 1435,
            IvCurveCurrents_58     = 1437,
            IvCurveCurrents_59     = 1439,
            /// <summary>
            /// Point 60's current is 1321 + 120 = 1441.
            /// </summary>
            IvCurveCurrents_60     = 1441,
            IvCurveCurrents_61     = 1443,
            IvCurveCurrents_62     = 1445,
            IvCurveCurrents_63     = 1447,
            IvCurveCurrents_64     = 1449,
            IvCurveCurrents_65     = 1451,
            IvCurveCurrents_66     = 1453,
            IvCurveCurrents_67     = 1455,
            IvCurveCurrents_68     = 1457,
            IvCurveCurrents_69     = 1459,
            IvCurveCurrents_70     = 1461,
            IvCurveCurrents_71     = 1463,
            IvCurveCurrents_72     = 1465,
            IvCurveCurrents_73     = 1467,
            IvCurveCurrents_74     = 1469,
            IvCurveCurrents_75     = 1471,
            IvCurveCurrents_76     = 1473,
            IvCurveCurrents_77     = 1475,
            IvCurveCurrents_78     = 1477,
            IvCurveCurrents_79     = 1479,
            /// <summary>
            /// Point 80's current is 1321 + 160 = 1481.
            /// </summary>
            IvCurveCurrents_80     = 1481,
            IvCurveCurrents_81     = 1483,
            IvCurveCurrents_82     = 1485,
            IvCurveCurrents_83     = 1487,
            IvCurveCurrents_84     = 1489,
            IvCurveCurrents_85     = 1491,
            IvCurveCurrents_86     = 1493,
            IvCurveCurrents_87     = 1495,
            IvCurveCurrents_88     = 1497,
            IvCurveCurrents_89     = 1499,
            /// <summary>
            /// Point 90's current is 1321 + 180 = 1501.
            /// </summary>
            IvCurveCurrents_90     = 1501,
            IvCurveCurrents_91     = 1503,
            IvCurveCurrents_92     = 1505,
            IvCurveCurrents_93     = 1507,
            IvCurveCurrents_94     = 1509,
            IvCurveCurrents_95     = 1511,
            IvCurveCurrents_96     = 1513,
            IvCurveCurrents_97     = 1515,
            IvCurveCurrents_98     = 1517,
            IvCurveCurrents_99     = 1519,
            /// <summary>
            /// Last current point: 1321 + 200 = 1521. The next defined address is NormStatus at
            /// 1701, so 1523 to 1699 carry no member.
            /// </summary>
            IvCurveCurrents_100    = 1521,

            /// <summary>
            /// normStatusGLB aliases this address. normStatusLDR instead aliases NormState at
            /// 50607, so the two names reach different registers.
            /// </summary>
            NormStatus             = 1701,
            /// <summary>
            /// normCodeGLB aliases this address. In Registers it is labelled "Normalization Code",
            /// right after "Normalization Status" for 1701.
            /// </summary>
            NormCode                       = 1703,
            
            // follower 1 register map
            Status_F1              = 2001,
            /// <summary>
            /// Follower 1's block repeats every leader offset 1000 higher: 1003 + 1000 = 2003. In
            /// general follower k's value sits at its leader address + 1000·k, which puts the block
            /// bases at 2001 through 9001.
            /// </summary>
            EventCode_F1           = 2003,
            PerfIdxPmax_F1         = 2007,
            PerfIdxIsc_F1          = 2009,
            PerfIdxPmaxAvg_F1      = 2011,
            PerfIdxIscAvg_F1       = 2013,
                                   
            /// <summary>
            /// Index 6 of MeasurementRegisters[1], the same position ModCurrent_Me holds in the
            /// leader list. Positions 0 to 16 name the same quantity in the leader and follower
            /// lists.
            /// </summary>
            ModCurrent_F1          = 2015,
            ModVoltage_F1          = 2017,
            OutputCurrent_F1       = 2019,
            OutputVoltage_F1       = 2021,
            /// <summary>
            /// Index 10 of MeasurementRegisters[1]. The entry after it, ModPmax_F1, is 2031, so a
            /// follower's measurement list passes over 2025, 2027 and 2029 just as the leader's
            /// does.
            /// </summary>
            ModTemp_F1             = 2023,
            ModTempRtd_F1          = 2025,
            ModTempVoc_F1          = 2027,
            ModPmax_F1             = 2031,
            ModImp_F1              = 2033,
            ModVmp_F1              = 2035,
            ModIsc_F1              = 2037,
            ModVoc_F1              = 2039,
            /// <summary>
            /// Index 16 of MeasurementRegisters[1] and the last position that matches the leader
            /// list. At index 17 the follower lists hold Sweep_ID, while the leader list holds the
            /// uncorrected front irradiance.
            /// </summary>
            ModIrrandiance_F1      = 2041,
            /// <summary>
            /// From here to TotalEffectiveIrradiance_F1 at 2051, follower 1's irradiance values
            /// have Registers rows but are not in its measurement list.
            /// </summary>
            FrntIrradiance_Uncorr_F1 = 2043,
            FrntIrradiance_Corr_F1  = 2045,
            RearIrradiance_Uncorr_F1 = 2047,
            RearIrradiance_Corr_F1  = 2049,
            TotalEffectiveIrradiance_F1= 2051,
            CumulativeIrradiance_F1= 2053,
            /// <summary>
            /// Last entry (index 17) of MeasurementRegisters[1], so that list holds 18 addresses
            /// against the leader's 23.
            /// </summary>
            Sweep_ID_F1            = 2055,
            Rshunt_F1              = 2057,
            /// <summary>
            /// Final address of follower 1's block, 58 above Status_F1. With the 1000 step, the
            /// next used address is Status_F2 at 3001.
            /// </summary>
            Rseries_F1            = 2059,


            // follower 2 register map
            Status_F2              = 3001,
            /// <summary>
            /// Follower 2 uses base 3001, two steps of 1000 above the leader.
            /// MeasurementRegisters[2] and DeviceRegisters[2] are its lists.
            /// </summary>
            EventCode_F2           = 3003,
            /// <summary>
            /// Offset 6 from the base, like every PerfIdxPmax entry. No member takes 3005, the same
            /// as 1005 in the leader block.
            /// </summary>
            PerfIdxPmax_F2         = 3007,
            PerfIdxIsc_F2          = 3009,
            PerfIdxPmaxAvg_F2      = 3011,
            PerfIdxIscAvg_F2       = 3013,
                                   
            ModCurrent_F2          = 3015,
            ModVoltage_F2          = 3017,
            OutputCurrent_F2       = 3019,
            /// <summary>
            /// Offset 20, index 9 in MeasurementRegisters[2]. It is the last of the four current
            /// and voltage readings that start at index 6.
            /// </summary>
            OutputVoltage_F2       = 3021,
            ModTemp_F2             = 3023,
            /// <summary>
            /// Appears only in Registers, labelled "Module Temperature RTD (°C)". No measurement
            /// list in this class names it.
            /// </summary>
            ModTempRtd_F2          = 3025,
            ModTempVoc_F2          = 3027,
            /// <summary>
            /// Index 11 in MeasurementRegisters[2]. It sits 8 addresses above ModTemp_F2 at 3023,
            /// the same step as in every other unit.
            /// </summary>
            ModPmax_F2             = 3031,
            ModImp_F2              = 3033,
            ModVmp_F2              = 3035,
            ModIsc_F2              = 3037,
            ModVoc_F2              = 3039,
            ModIrrandiance_F2      = 3041,
            /// <summary>
            /// Its Registers label, "Front Irradiance (W/m²)", is the same as the leader's row for
            /// 1043 and every other follower's, so only the address tells which unit a row belongs
            /// to.
            /// </summary>
            FrntIrradiance_Uncorr_F2 = 3043,
            FrntIrradiance_Corr_F2  = 3045,
            RearIrradiance_Uncorr_F2 = 3047,
            RearIrradiance_Corr_F2  = 3049,
            TotalEffectiveIrradiance_F2= 3051,
            CumulativeIrradiance_F2= 3053,
            Sweep_ID_F2            = 3055,
            Rshunt_F2              = 3057,
            /// <summary>
            /// Closes follower 2's block. Registers lists Sweep_ID_F2, Rshunt_F2 and Rseries_F2 in
            /// address order (3055, 3057, 3059), unlike the leader rows, which put the sweep ID
            /// last.
            /// </summary>
            Rseries_F2            = 3059,


            // follower 3 register map
            Status_F3              = 4001,
            /// <summary>
            /// Follower 3's base is 4001 = 1001 + 3·1000. MeasurementRegisters[3] and
            /// DeviceRegisters[3] cover this follower, and ComErrCnt_Fwr3 at 53405 is the last
            /// count in AuxErrCntRegisters.
            /// </summary>
            EventCode_F3           = 4003,
            PerfIdxPmax_F3         = 4007,
            /// <summary>
            /// Offset 8, index 3 in MeasurementRegisters[3].
            /// </summary>
            PerfIdxIsc_F3          = 4009,
            PerfIdxPmaxAvg_F3      = 4011,
            PerfIdxIscAvg_F3       = 4013,
                                   
            ModCurrent_F3          = 4015,
            ModVoltage_F3          = 4017,
            /// <summary>
            /// Offset 18, index 8 in MeasurementRegisters[3]. Its leader counterpart,
            /// OutputCurrent_Me, is also in EngineeringMeasurementRegisters; this one is not.
            /// </summary>
            OutputCurrent_F3       = 4019,
            OutputVoltage_F3       = 4021,
            ModTemp_F3             = 4023,
            ModTempRtd_F3          = 4025,
            /// <summary>
            /// Offset 26, the last of the three temperature values. No list here reads it, and no
            /// member takes 4029.
            /// </summary>
            ModTempVoc_F3          = 4027,
            ModPmax_F3             = 4031,
            ModImp_F3              = 4033,
            ModVmp_F3              = 4035,
            /// <summary>
            /// Index 14 in MeasurementRegisters[3]. ModVoc_F3 at 4039 and ModIrrandiance_F3 at 4041
            /// follow at indexes 15 and 16.
            /// </summary>
            ModIsc_F3              = 4037,
            ModVoc_F3              = 4039,
            ModIrrandiance_F3      = 4041,
            FrntIrradiance_Uncorr_F3 = 4043,
            /// <summary>
            /// The corrected front value at offset 44. Like the other follower irradiance values,
            /// it has a Registers row and no measurement-list entry.
            /// </summary>
            FrntIrradiance_Corr_F3  = 4045,
            RearIrradiance_Uncorr_F3 = 4047,
            RearIrradiance_Corr_F3  = 4049,
            TotalEffectiveIrradiance_F3= 4051,
            CumulativeIrradiance_F3= 4053,
            Sweep_ID_F3            = 4055,
            /// <summary>
            /// Offset 56 in follower 3's block. Its Registers row, "Shunt Resistance (Ω)", comes
            /// after "Sweep I.D" for this follower.
            /// </summary>
            Rshunt_F3              = 4057,
            Rseries_F3            = 4059,


            // follower 4 register map
            Status_F4              = 5001,
            /// <summary>
            /// Base 5001 for follower 4. Its info list, DeviceRegisters[4], starts at 55301: info
            /// for follower k sits at 55001 + 100·(k−1), while its measurements sit at 1001 +
            /// 1000·k.
            /// </summary>
            EventCode_F4           = 5003,
            PerfIdxPmax_F4         = 5007,
            PerfIdxIsc_F4          = 5009,
            PerfIdxPmaxAvg_F4      = 5011,
            /// <summary>
            /// Offset 12, index 5: the sixth and last of the status and performance-index values
            /// that open each measurement list.
            /// </summary>
            PerfIdxIscAvg_F4       = 5013,
                                   
            ModCurrent_F4          = 5015,
            ModVoltage_F4          = 5017,
            OutputCurrent_F4       = 5019,
            /// <summary>
            /// Offset 20, index 9 of MeasurementRegisters[4].
            /// </summary>
            OutputVoltage_F4       = 5021,
            ModTemp_F4             = 5023,
            /// <summary>
            /// Offset 24. Like every unit's RTD temperature, it is reachable through Registers and
            /// through no grouped list.
            /// </summary>
            ModTempRtd_F4          = 5025,
            ModTempVoc_F4          = 5027,
            ModPmax_F4             = 5031,
            ModImp_F4              = 5033,
            ModVmp_F4              = 5035,
            ModIsc_F4              = 5037,
            /// <summary>
            /// Offset 38, index 15 of MeasurementRegisters[4].
            /// </summary>
            ModVoc_F4              = 5039,
            ModIrrandiance_F4      = 5041,
            FrntIrradiance_Uncorr_F4 = 5043,
            FrntIrradiance_Corr_F4  = 5045,
            /// <summary>
            /// Raw rear value at offset 46. Its corrected partner is RearIrradiance_Corr_F4 at
            /// 5049.
            /// </summary>
            RearIrradiance_Uncorr_F4 = 5047,
            RearIrradiance_Corr_F4  = 5049,
            TotalEffectiveIrradiance_F4= 5051,
            CumulativeIrradiance_F4= 5053,
            /// <summary>
            /// Index 17 and the last entry of MeasurementRegisters[4].
            /// </summary>
            Sweep_ID_F4            = 5055,
            Rshunt_F4              = 5057,
            Rseries_F4            = 5059,
         
            // follower 5 register map
            Status_F5              = 6001,
            /// <summary>
            /// Follower 5, base 6001, is the last unit with a list in MeasurementRegisters: index
            /// 5, the final entry of the outer list.
            /// </summary>
            EventCode_F5           = 6003,
            /// <summary>
            /// Offset 6, index 2 of MeasurementRegisters[5].
            /// </summary>
            PerfIdxPmax_F5         = 6007,
            PerfIdxIsc_F5          = 6009,
            PerfIdxPmaxAvg_F5      = 6011,
            PerfIdxIscAvg_F5       = 6013,
                                   
            ModCurrent_F5          = 6015,
            ModVoltage_F5          = 6017,
            /// <summary>
            /// Offset 18, index 8 of MeasurementRegisters[5].
            /// </summary>
            OutputCurrent_F5       = 6019,
            OutputVoltage_F5       = 6021,
            ModTemp_F5             = 6023,
            ModTempRtd_F5          = 6025,
            ModTempVoc_F5          = 6027,
            ModPmax_F5             = 6031,
            ModImp_F5              = 6033,
            /// <summary>
            /// Offset 34, index 13 of MeasurementRegisters[5].
            /// </summary>
            ModVmp_F5              = 6035,
            ModIsc_F5              = 6037,
            ModVoc_F5              = 6039,
            /// <summary>
            /// Index 16 of MeasurementRegisters[5]; only Sweep_ID_F5 follows it in that list.
            /// </summary>
            ModIrrandiance_F5      = 6041,
            FrntIrradiance_Uncorr_F5 = 6043,
            FrntIrradiance_Corr_F5  = 6045,
            RearIrradiance_Uncorr_F5 = 6047,
            RearIrradiance_Corr_F5  = 6049,
            TotalEffectiveIrradiance_F5= 6051,
            CumulativeIrradiance_F5= 6053,
            /// <summary>
            /// Last address in MeasurementRegisters as a whole: 6055 = 6001 + 54.
            /// </summary>
            Sweep_ID_F5            = 6055,
            Rshunt_F5              = 6057,
            /// <summary>
            /// Ends follower 5's block at 6059. The next block, follower 6, begins at 7001.
            /// </summary>
            Rseries_F5            = 6059,


            // follower 6 register map
            Status_F6              = 7001,
            /// <summary>
            /// Follower 6 starts at 7001. The outer MeasurementRegisters list ends with F5, so this
            /// follower's values are reached through its Registers rows, while DeviceRegisters[6]
            /// still holds its info addresses.
            /// </summary>
            EventCode_F6           = 7003,
            PerfIdxPmax_F6         = 7007,
            PerfIdxIsc_F6          = 7009,
            PerfIdxPmaxAvg_F6      = 7011,
            PerfIdxIscAvg_F6       = 7013,
                                   
            ModCurrent_F6          = 7015,
            ModVoltage_F6          = 7017,
            /// <summary>
            /// Offset 20, at 7021 = 7001 + 20.
            /// </summary>
            OutputCurrent_F6       = 7019,
            OutputVoltage_F6       = 7021,
            ModTemp_F6             = 7023,
            ModTempRtd_F6          = 7025,
            ModTempVoc_F6          = 7027,
            /// <summary>
            /// Offset 30. The 8-address step from ModTemp_F6 at 7023 holds here as in every block.
            /// </summary>
            ModPmax_F6             = 7031,
            ModImp_F6              = 7033,
            ModVmp_F6              = 7035,
            ModIsc_F6              = 7037,
            ModVoc_F6              = 7039,
            ModIrrandiance_F6      = 7041,
            FrntIrradiance_Uncorr_F6 = 7043,
            FrntIrradiance_Corr_F6  = 7045,
            RearIrradiance_Uncorr_F6 = 7047,
            RearIrradiance_Corr_F6  = 7049,
            TotalEffectiveIrradiance_F6= 7051,
            CumulativeIrradiance_F6= 7053,
            /// <summary>
            /// Offset 54, at 7055. Registers lists it after the two total-effective-irradiance rows
            /// for this follower.
            /// </summary>
            Sweep_ID_F6            = 7055,
            Rshunt_F6              = 7057,
            /// <summary>
            /// Closes follower 6's block at 7059.
            /// </summary>
            Rseries_F6            = 7059,


            // follower 7 register map
            Status_F7              = 8001,
            /// <summary>
            /// Follower 7's block, base 8001. In Registers its rows are the block under the
            /// "FOLLOWER 7" comment.
            /// </summary>
            EventCode_F7           = 8003,
            PerfIdxPmax_F7         = 8007,
            PerfIdxIsc_F7          = 8009,
            PerfIdxPmaxAvg_F7      = 8011,
            PerfIdxIscAvg_F7       = 8013,
                                   
            ModCurrent_F7          = 8015,
            ModVoltage_F7          = 8017,
            /// <summary>
            /// Offset 18, at 8019 = 8001 + 18.
            /// </summary>
            OutputCurrent_F7       = 8019,
            OutputVoltage_F7       = 8021,
            ModTemp_F7             = 8023,
            ModTempRtd_F7          = 8025,
            ModTempVoc_F7          = 8027,
            ModPmax_F7             = 8031,
            ModImp_F7              = 8033,
            ModVmp_F7              = 8035,
            ModIsc_F7              = 8037,
            ModVoc_F7              = 8039,
            /// <summary>
            /// Offset 40, at 8041.
            /// </summary>
            ModIrrandiance_F7      = 8041,
            FrntIrradiance_Uncorr_F7 = 8043,
            FrntIrradiance_Corr_F7  = 8045,
            RearIrradiance_Uncorr_F7 = 8047,
            RearIrradiance_Corr_F7  = 8049,
            TotalEffectiveIrradiance_F7= 8051,
            CumulativeIrradiance_F7= 8053,
            /// <summary>
            /// Offset 54, at 8055.
            /// </summary>
            Sweep_ID_F7            = 8055,
            Rshunt_F7              = 8057,
            Rseries_F7            = 8059,


            // follower 8 register map
            Status_F8              = 9001,
            /// <summary>
            /// Last follower block, base 9001 = 1001 + 8·1000. Adding 1000 once more lands on
            /// 10001, Tloss_Mars1, so the unit blocks continue without a break in the step.
            /// </summary>
            EventCode_F8           = 9003,
            PerfIdxPmax_F8         = 9007,
            PerfIdxIsc_F8          = 9009,
            PerfIdxPmaxAvg_F8      = 9011,
            PerfIdxIscAvg_F8       = 9013,
                                   
            ModCurrent_F8          = 9015,
            ModVoltage_F8          = 9017,
            OutputCurrent_F8       = 9019,
            OutputVoltage_F8       = 9021,
            ModTemp_F8             = 9023,
            ModTempRtd_F8          = 9025,
            ModTempVoc_F8          = 9027,
            /// <summary>
            /// Offset 30, at 9031 = 9001 + 30.
            /// </summary>
            ModPmax_F8             = 9031,
            ModImp_F8              = 9033,
            ModVmp_F8              = 9035,
            ModIsc_F8              = 9037,
            ModVoc_F8              = 9039,
            ModIrrandiance_F8      = 9041,
            FrntIrradiance_Uncorr_F8 = 9043,
            FrntIrradiance_Corr_F8  = 9045,
            RearIrradiance_Uncorr_F8 = 9047,
            RearIrradiance_Corr_F8  = 9049,
            TotalEffectiveIrradiance_F8= 9051,
            CumulativeIrradiance_F8= 9053,
            /// <summary>
            /// Offset 54, at 9055. PN_Fwr8 at 55701 and ComErrCnt_Fwr8 at 53415 are this follower's
            /// info and error-count addresses.
            /// </summary>
            Sweep_ID_F8            = 9055,
            Rshunt_F8              = 9057,
            /// <summary>
            /// Highest follower address. Nothing is defined between 9059 and 10001.
            /// </summary>
            Rseries_F8            = 9059,

          
            // register for the transmission loss register
            Tloss_Mars1              = 10001,
           
            // register for the transmission loss register
            Tloss_Mars2              = 11001,

            // register for the Irradiance register
            Irradiance_RC22_1        = 12001,
            
            // register for the Irradiance register
            Irradiance_RC22_2        = 13001,

            // register for the Irradiance register
            Irradiance_RC22_3        = 14001,

            // register for the Irradiance register
            Irradiance_RC22_4        = 15001,
            
            // cell wash registers
            Status_CellWash        = 16001,
            /// <summary>
            /// The cell wash block at 16001 follows RC22 unit 4 at 15001, keeping the 1000 step.
            /// Its values fill 16001 to 16009, two apart.
            /// </summary>
            EvCode_CellWash        = 16003,
            /// <summary>
            /// Registers labels this "Water Low (true/false)".
            /// </summary>
            WaterLvlLow_CellWash   = 16005,
            /// <summary>
            /// Registers labels this and TSLWP2_CellWash at 16009 in seconds, one per pump.
            /// </summary>
            TSLWP1_CellWash        = 16007,
            /// <summary>
            /// Last cell wash value, 16001 + 8. Nothing is defined after it until RTU_Address at
            /// 50001.
            /// </summary>
            TSLWP2_CellWash        = 16009,


            // config registers
			RTU_Address                      =50001,
			/// <summary>
			/// ModbusSettingRegisters lists this first, then RTU_Address (50001), then
			/// RTU_Data_Format (50005), so that list does not run in address order.
			/// </summary>
			RTU_BaudRate                     =50003,
            /// <summary>
            /// Third and last of ModbusSettingRegisters. The three RTU values fill 50001 to 50005.
            /// </summary>
            RTU_Data_Format                  =50005,

            /// <summary>
            /// Opens the leader's info block and DeviceRegisters[0]. COMM_DVC_PART_CODE aliases it.
            /// </summary>
            PartNumber                       =50101,
			/// <summary>
			/// COMM_DBID aliases this address, 50103. It is position 1 of every DeviceRegisters
			/// list.
			/// </summary>
			PartNumberSuffix                 =50103,
			/// <summary>
			/// Position 2 in DeviceRegisters[0], matching PN_Rev_FwrK in each follower list.
			/// </summary>
			PartRevision                     =50105,
			/// <summary>
			/// RegisterAddress.COMM_DVC_SERIAL_NO and CommRegisters.COMM_DVC_SERIAL_NO both equal
			/// 50107, so a cast between the two enums keeps the same register.
			/// </summary>
			SerialNumber                     =50107,
            /// <summary>
            /// Position 4 of DeviceRegisters[0]. The low-side and high-side revisions follow at
            /// 50111 and 50113.
            /// </summary>
            FirmwareRevisionCombo            =50109,
            /// <summary>
            /// Position 5 of DeviceRegisters[0], between the combo and high-side revisions.
            /// </summary>
            FirmwareRevisionLowSide          =50111,
            /// <summary>
            /// Last field of DeviceRegisters[0]. CFG_FW_REVISION aliases it, so that name reads the
            /// high-side revision rather than the combo at 50109.
            /// </summary>
            FirmwareRevisionHighSide         =50113,
            /// <summary>
            /// IoRefresh aliases this address. It is in neither DeviceRegisters nor Registers, so
            /// it has no display label.
            /// </summary>
            RefreshFirmwareRevsion           =50115,

            /// <summary>
            /// Opens a run of 19 addresses, 50123 to 50159, two apart with no gap: (50159 − 50123)
            /// / 2 + 1 = 19. CfgRegisters lists them in this order. CFG_CONFIG and Configuration
            /// alias this first address.
            /// </summary>
            DeviceConfig                     =50123,      ///< maps to  Device Config
            /// <summary>
            /// Second in CfgRegisters, at 50125. Registers labels it "System Configuration".
            /// </summary>
            SystemConfig                     =50125,      ///< maps to System Config
            /// <summary>
            /// CFG_NUM_RDE300i_DEVICES, CfgFiltRde and NumMARS all alias this address, 50127. Its
            /// Registers label is "# RDE300i Followers".
            /// </summary>
            NumRde300iFollowers              =50127,   ///< num rde300i followers in sweep
            /// <summary>
            /// CFG_NUM_MARS_DEVICES, CfgFiltMars and NMARSModules alias this address, 50129.
            /// </summary>
            NumMarsFwrs                      =50129,    ///< num mars followers in sweep
            /// <summary>
            /// CFG_NUM_RC22_DEVICES, CfgFiltRC22 and RC22MBConn alias this address, 50131.
            /// </summary>
            NumRC22Fwrs                      =50131,    ///< num RC22 followers in sweep
            /// <summary>
            /// The four reserved slots 50133 to 50139 are kept in CfgRegisters, which leaves that
            /// list one unbroken run. Their Registers rows have empty labels.
            /// </summary>
            reservedCfg1                     =50133,
            /// <summary>
            /// Second reserved slot, 50135, with an empty Registers label.
            /// </summary>
            reservedCfg2                     =50135,
            /// <summary>
            /// Third reserved slot, 50137.
            /// </summary>
            reservedCfg3                     =50137,
            /// <summary>
            /// Last reserved slot, 50139. The trigger and sweep settings follow at 50141.
            /// </summary>
            reservedCfg4                     =50139,
            /// <summary>
            /// Registers labels this "External Trigger". Three alias names share its value, 50141:
            /// fs_Hz, EXTTRIGGER and RDE300I_EDIT_NUM_FOLLOWERS_CONFIG_ADDRESS.
            /// </summary>
            IvTriggerMode                    =50141,
            /// <summary>
            /// Labelled "Full Sweep Period (s)". Its mini-sweep counterpart is MiniSweepPeriod at
            /// 50145.
            /// </summary>
            FullSweepPeriod                  =50143,
            /// <summary>
            /// Labelled "Mini Sweep Period (s)". It is index 11 in CfgRegisters.
            /// </summary>
            MiniSweepPeriod                  =50145,
            /// <summary>
            /// FULL_SWEEPS and RDE300I_EDIT_LIGHT_SOAK_SENSOR_CONFIG_ADDRESS both alias this
            /// address, 50147.
            /// </summary>
            FullSweepsEnable                 =50147,
            /// <summary>
            /// MINIPMAX_OR_SCENE9_SLOW and RDE300I_EDIT_IV_TRIGGER_MODE_CONFIG_ADDRESS both alias
            /// this address, 50149.
            /// </summary>
            MiniSweepsEnable                 =50149,
            /// <summary>
            /// Labelled "Module Temperature Mode". It is index 14 in CfgRegisters.
            /// </summary>
            ModTempMode                      =50151,
            /// <summary>
            /// Labelled "Performance Index Averaging Window". It is index 15 in CfgRegisters.
            /// </summary>
            PerfIdxAvgingTime                =50153,
            /// <summary>
            /// Its Registers label contains a \n before "(Leader Only)", so the label spans two
            /// lines wherever it is shown. SETTING_IRRADIANCE_THRESHOLD and
            /// RDE300I_EDIT_RDE300I_CONFIG_ADDRESS alias this address.
            /// </summary>
            IrradianceThreshold              =50155,
            /// <summary>
            /// ESTIMATE_FULLSWEEP_TOGGLE and RDE300I_EDIT_DCSS_CONFIG_ADDRESS alias this address,
            /// 50157.
            /// </summary>
            CurveEstimateEnable              =50157,
            /// <summary>
            /// Last of CfgRegisters, at 50159. Its label also carries "\n(Leader Only)".
            /// SETTING_REAR_IR_UNIFORMITY_THRESHOLD and RDE300I_EDIT_MARS_CONFIG_ADDRESS alias it.
            /// </summary>
            RearIrrUniformityThresh          =50159,

            /// <summary>
            /// COMM_MODBUS_ADDR and PingResponse both alias this address, 50201.
            /// </summary>
            Ping                             =50201,

            /// <summary>
            /// Opens the 50301 to 50315 group of eight values, two apart.
            /// </summary>
            _5V_powerState                   =50301,
            /// <summary>
            /// Labelled "24V Power State", two above its 5V counterpart.
            /// </summary>
            _24V_powerState                  =50303,
            /// <summary>
            /// Labelled "LED Blink State".
            /// </summary>
            LED_blinkState                   =50305,
            /// <summary>
            /// Labelled "Ping RC18".
            /// </summary>
            AUX_RC18_Ping                    =50307,
            /// <summary>
            /// SystemEventRegisters.SYS_FACTORY_DATA_COMMAND is cast from this value, 50309. Its
            /// Registers label is "Erase Ext Flash".
            /// </summary>
            EraseMemory                      =50309,
            /// <summary>
            /// Labelled "Data Write Period".
            /// </summary>
            DataRecWritePeriod               =50311,
            /// <summary>
            /// LockRegisters aliases this address, 50313. Its Registers label is "Write Default
            /// User Memory".
            /// </summary>
            DefaultUserMemory                =50313,
            /// <summary>
            /// Last of the 50301 group, labelled "External Flash Write Status".
            /// </summary>
            ExtFlashWriteStatus              =50315,

            /// <summary>
            /// Opens a group of four pin states at 50401 to 50407.
            /// </summary>
            _5V_HSrunState                   =50401,
            /// <summary>
            /// Labelled "24V Run Pin State".
            /// </summary>
            _24V_runState                    =50403,
            /// <summary>
            /// Labelled "5V Power Good".
            /// </summary>
            _5V_pGoodState                   =50405,
            /// <summary>
            /// Last pin state, labelled "24V Power Good".
            /// </summary>
            _24V_pGoodState                  =50407,

            /// <summary>
            /// Labelled "Self Test Go". SelfTestResult sits two above it.
            /// </summary>
            SelfTestGo                       =50501,
            /// <summary>
            /// Labelled "Self Test Result".
            /// </summary>
            SelfTestResult                   =50503,

            /// <summary>
            /// Labelled "Reset P.I Calc".
            /// </summary>
            RstPerfIdxCalc                   =50601,
            /// <summary>
            /// IVCurvePoints aliases this address, 50603. Its Registers label is "Num IV data pts".
            /// </summary>
            NumIvDataPoints                  =50603,
            /// <summary>
            /// Has no Registers row and appears in no grouped list.
            /// </summary>
            FitResult                        =50605,
            /// <summary>
            /// normStatusLDR aliases this address. Registers labels it "Normalization State".
            /// </summary>
            NormState                        =50607,

            /// <summary>
            /// Most of this group steps by 4 (50701, 50705, 50709, 50713, 50717, 50721).
            /// HsCalWriteOffset, HsCalWriteLength and WriteHighSideCalTable then sit 2 apart at
            /// 50721, 50723 and 50725, and TestOverrideCmdStatus follows 4 later at 50729.
            /// </summary>
            SetReleaseDutyCycle              =50701,
            /// <summary>
            /// Labelled "Set Load Current", 4 above SetReleaseDutyCycle.
            /// </summary>
            SetLoadCurrent                   =50705,
            /// <summary>
            /// Labelled "Set Smart Bypass", at 50709.
            /// </summary>
            SetSmartBypass                   =50709,
            /// <summary>
            /// Labelled "Refresh HS Cal Table", at 50713.
            /// </summary>
            RefreshHighSideCalTable          =50713,
            /// <summary>
            /// Labelled "Unlock HS Cal Table", at 50717.
            /// </summary>
            UnlockHighSideCalTable           =50717,
            /// <summary>
            /// Labelled "HS Cal Table Write Offset". HsCalWriteLength follows only 2 later.
            /// </summary>
            HsCalWriteOffset                 =50721,
            /// <summary>
            /// Labelled "HS Cal Table Write Length", at 50723.
            /// </summary>
            HsCalWriteLength                 =50723,
            /// <summary>
            /// Labelled "Write HS Cal Table", at 50725.
            /// </summary>
            WriteHighSideCalTable            =50725,
            /// <summary>
            /// Labelled "Test Override Cmd Status". It sits 4 above 50725.
            /// </summary>
            TestOverrideCmdStatus            =50729,

            /// <summary>
            /// CommRegisters.COMM_CONTROL is cast from this value, so writing COMM_CONTROL reaches
            /// 50801. The four entries of this group step by 4: 50801, 50805, 50809, 50813.
            /// </summary>
            BootloaderLowSide                =50801,
            /// <summary>
            /// Labelled "Pass Comms High Side ", with a trailing space.
            /// </summary>
            PassCommsHighSide                =50805,
            /// <summary>
            /// Labelled "Pass Comms Aux ", at 50809.
            /// </summary>
            PassCommsAux                     =50809,
            /// <summary>
            /// Labelled "Flash Dump Mode", at 50813.
            /// </summary>
            DumpMemory                       =50813,

            /// <summary>
            /// TesterOverrideLock aliases this address, and CommRegisters.COMM_CAL_UNLOCK is cast
            /// from it, so all three names reach 50901.
            /// </summary>
            Unlock                           =50901,
            /// <summary>
            /// TesterOverrideReq aliases this address, 50903.
            /// </summary>
            TestOverride                     =50903,

            //================ TEST SETTINGS  ========================
            I_mod_10A                        =51001,
            /// <summary>
            /// The nine range readings run 51001 to 51017 in the order module current, module
            /// voltage, string current, string voltage, load current.
            /// EngineeringMeasurementRegisters instead lists all four currents first, then voltages
            /// with the 250 V range before the 50 V one.
            /// </summary>
            I_mod_30A                        =51003,
            /// <summary>
            /// Third by address at 51005, but EngineeringMeasurementRegisters puts it after
            /// V_mod_250V (51007).
            /// </summary>
            V_mod_50V                        =51005,
            /// <summary>
            /// Listed before V_mod_50V in EngineeringMeasurementRegisters even though its address
            /// is higher.
            /// </summary>
            V_mod_250V                       =51007,
            /// <summary>
            /// Fifth by address at 51009, yet third in EngineeringMeasurementRegisters, right after
            /// the two module currents.
            /// </summary>
            I_string_10A                     =51009,
            /// <summary>
            /// This is the 30 A string current range.
            /// </summary>
            I_string_30A                     =51011,
            /// <summary>
            /// In EngineeringMeasurementRegisters it follows V_string_250V, the reverse of their
            /// address order.
            /// </summary>
            V_string_50V                     =51013,
            /// <summary>
            /// Last voltage range, at 51015. I_load_30A follows at 51017.
            /// </summary>
            V_string_250V                    =51015,
            /// <summary>
            /// This is the 30 A load current.
            /// </summary>
            I_load_30A                       =51017,

            /// <summary>
            /// Second to last in EngineeringMeasurementRegisters, at 51019.
            /// </summary>
            Rtd_ohms                         =51019,
            /// <summary>
            /// Last entry of EngineeringMeasurementRegisters.
            /// </summary>
            rtd_temp                         =51021,
            /// <summary>
            /// Has a Registers row, "PCB Temperature (°C)", and is not in
            /// EngineeringMeasurementRegisters.
            /// </summary>
            Pcb_highside_temp        =51023,

            //======== high-side calibration table ========
            hsCalSN                          =51101,
            /// <summary>
            /// For the ten header fields, the address is 51099 + 2·index in highSideCalRegisters:
            /// serialNumber (1) gives 51101 and this partNumber (2) gives 51103.
            /// </summary>
            hsCalPN                          =51103,
            /// <summary>
            /// Index 3 in highSideCalRegisters: 51099 + 6 = 51105.
            /// </summary>
            hsCalPN_Sfx                      =51105,
            /// <summary>
            /// Index 4: 51099 + 8 = 51107.
            /// </summary>
            hsCalPN_Rev                      =51107,
            /// <summary>
            /// Index 5 (calDate): 51099 + 10 = 51109. Registers labels it "Calibration Date".
            /// </summary>
            hsCalDate                        =51109,
            /// <summary>
            /// Index 6 (calTime): 51111. Its Registers label ends in a trailing space.
            /// </summary>
            hsCalTime                        =51111,
            /// <summary>
            /// Matches loadDriverRev, index 7: 51099 + 14 = 51113. Its Registers row has an empty
            /// label.
            /// </summary>
            hsCalLoadDrvrRev                 =51113,
            /// <summary>
            /// Index 8, at 51115, with an empty Registers label.
            /// </summary>
            hsCalRsvd2                       =51115,
            /// <summary>
            /// Index 9, at 51117.
            /// </summary>
            hsCalRsvd3                       =51117,
            /// <summary>
            /// Index 10, at 51119, the last header field. After this the coefficient blocks begin
            /// and the index-to-address rule holds only for some ranges.
            /// </summary>
            hsCalRsvd4                       =51119,
                                                
            /// <summary>
            /// Each range has six coefficients, C0 to C3 then T0 and T1, at consecutive odd
            /// addresses, so each range spans 12 addresses. I_mod_10A runs 51121 to 51131,
            /// I_mod_30A runs 51133 to 51143, and the nine ranges end with I_load_30A at 51227:
            /// 51121 + 9·12 − 2.
            /// </summary>
            I_mod_10A_C0                     =51121,
            /// <summary>
            /// C1 of the 10 A module current range, C0 + 2.
            /// </summary>
            I_mod_10A_C1                     =51123,
            I_mod_10A_C2                     =51125,
            I_mod_10A_C3                     =51127,
            /// <summary>
            /// T0 sits at C0 + 8 in every range; here 51121 + 8 = 51129.
            /// </summary>
            I_mod_10A_T0                     =51129,
            /// <summary>
            /// T1 sits at C0 + 10, so 51131 closes the 10 A module block.
            /// </summary>
            I_mod_10A_T1                     =51131,
                                                 
            /// <summary>
            /// highSideCalRegisters.I_mod_30A_C0 is 11. The header rule would put index 11 at 51099
            /// + 22 = 51121, which is I_mod_10A_C0's address, because the two current ranges come
            /// in opposite order in the two enums.
            /// </summary>
            I_mod_30A_C0                     =51133,
            /// <summary>
            /// C1 of the 30 A module range, 51133 + 2.
            /// </summary>
            I_mod_30A_C1                     =51135,
            I_mod_30A_C2                     =51137,
            I_mod_30A_C3                     =51139,
            /// <summary>
            /// T0 of the 30 A module range: 51133 + 8 = 51141.
            /// </summary>
            I_mod_30A_T0                     =51141,
            I_mod_30A_T1                     =51143,

            /// <summary>
            /// highSideCalRegisters.V_mod_50V_C0 is 29, which the header rule maps to 51157,
            /// V_mod_250V_C0's address. The voltage ranges also come in opposite order in the two
            /// enums.
            /// </summary>
            V_mod_50V_C0                     =51145,
            V_mod_50V_C1                     =51147,
            V_mod_50V_C2                     =51149,
            /// <summary>
            /// C3, the last C coefficient of the 50 V module range: 51145 + 6.
            /// </summary>
            V_mod_50V_C3                     =51151,
            V_mod_50V_T0                     =51153,
            V_mod_50V_T1                     =51155,

            /// <summary>
            /// highSideCalRegisters.V_mod_250V_C0 is 23, which the header rule maps to 51145, the
            /// 50 V block here.
            /// </summary>
            V_mod_250V_C0                    =51157,
            V_mod_250V_C1                    =51159,
            V_mod_250V_C2                    =51161,
            V_mod_250V_C3                    =51163,
            V_mod_250V_T0                    =51165,
            /// <summary>
            /// T1 closes the 250 V module range at 51157 + 10 = 51167.
            /// </summary>
            V_mod_250V_T1                    =51167,

            /// <summary>
            /// highSideCalRegisters.I_string_10A_C0 is 41, which the header rule maps to 51181,
            /// I_string_30A_C0's address.
            /// </summary>
            I_string_10A_C0                  =51169,
            I_string_10A_C1                  =51171,
            I_string_10A_C2                  =51173,
            I_string_10A_C3                  =51175,
            I_string_10A_T0                  =51177,
            /// <summary>
            /// T1 of the 10 A string range: 51169 + 10 = 51179.
            /// </summary>
            I_string_10A_T1                  =51179,

            /// <summary>
            /// highSideCalRegisters.I_string_30A_C0 is 35, which the header rule maps to 51169.
            /// </summary>
            I_string_30A_C0                  =51181,
            I_string_30A_C1                  =51183,
            I_string_30A_C2                  =51185,
            I_string_30A_C3                  =51187,
            I_string_30A_T0                  =51189,
            /// <summary>
            /// Closes the 30 A string range at 51191.
            /// </summary>
            I_string_30A_T1                  =51191,

            /// <summary>
            /// highSideCalRegisters.V_string_50V_C0 is 53, which the header rule maps to 51205,
            /// V_string_250V_C0's address.
            /// </summary>
            V_string_50V_C0                  =51193,
            V_string_50V_C1                  =51195,
            V_string_50V_C2                  =51197,
            V_string_50V_C3                  =51199,
            V_string_50V_T0                  =51201,
            /// <summary>
            /// T1 of the 50 V string range: 51193 + 10 = 51203.
            /// </summary>
            V_string_50V_T1                  =51203,

            /// <summary>
            /// highSideCalRegisters.V_string_250V_C0 is 47, which the header rule maps to 51193.
            /// </summary>
            V_string_250V_C0                 =51205,
            V_string_250V_C1                 =51207,
            V_string_250V_C2                 =51209,
            V_string_250V_C3                 =51211,
            V_string_250V_T0                 =51213,
            /// <summary>
            /// Closes the last swapped pair of ranges at 51215.
            /// </summary>
            V_string_250V_T1                 =51215,

            /// <summary>
            /// highSideCalRegisters.I_load_30A_C0 is 59, and 51099 + 2·59 = 51217 matches this
            /// address. From here to the end of the table, index and address order agree again.
            /// </summary>
            I_load_30A_C0                    =51217,
            I_load_30A_C1                    =51219,
            I_load_30A_C2                    =51221,
            I_load_30A_C3                    =51223,
            I_load_30A_T0                    =51225,
            /// <summary>
            /// Last coefficient of the nine ranges, 51227 = 51217 + 10.
            /// </summary>
            I_load_30A_T1                    =51227,

            /// <summary>
            /// Matches V15VPV_offset at index 65: 51099 + 130 = 51229. The offset rows in Registers
            /// get no third constructor argument.
            /// </summary>
            _15vPv_offset                    =51229,
            /// <summary>
            /// Registers builds this row with a third argument of 1.0f, like every slope row in
            /// this group.
            /// </summary>
            _15vPv_slope                     =51231,
            /// <summary>
            /// Index 67, at 51233.
            /// </summary>
            _15vExt_offset                   =51233,
            /// <summary>
            /// Index 68, at 51235. Its Registers row is another slope row built with 1.0f.
            /// </summary>
            _15vExt_slope                    =51235,
            /// <summary>
            /// Index 69, at 51237.
            /// </summary>
            dac0_offset                      =51237,
            /// <summary>
            /// Index 70, at 51239, built in Registers with 1.0f.
            /// </summary>
            dac0_slope                       =51239,
            /// <summary>
            /// Index 71, at 51241.
            /// </summary>
            dac1_offset                      =51241,
            /// <summary>
            /// Index 72, at 51243, built with 1.0f.
            /// </summary>
            dac1_slope                       =51243,
            /// <summary>
            /// Matches load_ftor_offset in highSideCalRegisters, index 73: 51099 + 146 = 51245.
            /// Registers labels both this and load_ftor_hi_offset "Load Factor Offset", so the
            /// label alone does not tell the two apart.
            /// </summary>
            load_ftor_lo_offset              =51245,
            /// <summary>
            /// Index 74, at 51247. It shares the label "Load Factor Slope" with load_ftor_hi_slope.
            /// </summary>
            load_ftor_lo_slope               =51247,

            /// <summary>
            /// Index 75, at 51249. Registers builds all four VI factor rows with a third argument
            /// of 0.05f.
            /// </summary>
            Mod_vi_ftor_50                   =51249,
            /// <summary>
            /// Index 76, at 51251, built with 0.05f.
            /// </summary>
            Mod_vi_ftor_250                  =51251,
            /// <summary>
            /// Index 77, at 51253, built with 0.05f.
            /// </summary>
            Str_vi_ftor_50                   =51253,
            /// <summary>
            /// Index 78, at 51255, built with 0.05f.
            /// </summary>
            Str_vi_ftor_250                  =51255,
            /// <summary>
            /// Index 79, at 51257. It is labelled "Load Factor Offset", the same as 51245.
            /// </summary>
            load_ftor_hi_offset              =51257,
            /// <summary>
            /// Index 80, at 51259, the last of the 80 table fields: (51259 − 51101) / 2 + 1 = 80.
            /// </summary>
            load_ftor_hi_slope               =51259,
            // calibration registers
            IrradianceRef                    = 51301,
            /// <summary>
            /// ModuleCalibrationRegisters lists all 16 addresses from IrradianceRef (51301) to
            /// NormalizationIsc (51331) in order: (51331 − 51301) / 2 + 1 = 16. CalMod1u0_0mV
            /// aliases 51301.
            /// </summary>
            TemperatureRef                   = 51303,
            /// <summary>
            /// Index 2 of ModuleCalibrationRegisters, at 51305.
            /// </summary>
            PmaxRef                          = 51305,
            /// <summary>
            /// Index 3, at 51307.
            /// </summary>
            IscRef                           = 51307,
            /// <summary>
            /// Index 4, at 51309.
            /// </summary>
            VocRef                           = 51309,
            /// <summary>
            /// Index 5, at 51311.
            /// </summary>
            ImpRef                           = 51311,
            /// <summary>
            /// Index 6, at 51313, the last of the five reference curve values.
            /// </summary>
            VmpRef                           = 51313,
            /// <summary>
            /// Index 7. This and the next four are labelled in %/°C in Registers, and they follow
            /// the same Pmax, Isc, Voc, Imp, Vmp order as the references.
            /// </summary>
            PmaxTempCo                       = 51315,
            /// <summary>
            /// Index 8, at 51317.
            /// </summary>
            IscTempCo                        = 51317,
            /// <summary>
            /// Index 9, at 51319.
            /// </summary>
            VocTempCo                        = 51319,
            /// <summary>
            /// Index 10, at 51321.
            /// </summary>
            ImpTempCo                        = 51321,
            /// <summary>
            /// Index 11, at 51323.
            /// </summary>
            VmpTempCo                        = 51323,
            /// <summary>
            /// Index 12, at 51325.
            /// </summary>
            PmaxBifaciality                  = 51325,
            /// <summary>
            /// Index 13, at 51327.
            /// </summary>
            IscBifaciality                   = 51327,
            /// <summary>
            /// Both RegisterAddress.MEAS_LIM_NORM_FTOR_PMAX and
            /// CommRegisters.MEAS_LIM_NORM_FTOR_PMAX equal this address, 51329.
            /// </summary>
            NormalizationPmax                = 51329,
            /// <summary>
            /// Last entry of ModuleCalibrationRegisters, index 15.
            /// </summary>
            NormalizationIsc                 = 51331,
                           
            //Cal Table registers
            CalMatrixNumEntries              = 51401,
            /// <summary>
            /// Each matrix column starts 60 addresses after the previous one (51403, 51463, 51523,
            /// 51583, 51643, 51703, 51763). At two addresses per value, that leaves room for 30
            /// entries per column. Registers has one row per column start only.
            /// </summary>
            CalMatrixIrradiance              = 51403,
            /// <summary>
            /// 51403 + 60 = 51463.
            /// </summary>
            CalMatrixTemperature             = 51463,
            /// <summary>
            /// 51463 + 60 = 51523.
            /// </summary>
            CalMatrixPmax                    = 51523,
            /// <summary>
            /// 51523 + 60 = 51583.
            /// </summary>
            CalMatrixIsc                     = 51583,
            /// <summary>
            /// 51583 + 60 = 51643.
            /// </summary>
            CalMatrixVoc                     = 51643,
            /// <summary>
            /// 51643 + 60 = 51703.
            /// </summary>
            CalMatrixImp                     = 51703,
            /// <summary>
            /// Last column start, 51703 + 60 = 51763.
            /// </summary>
            CalMatrixVmp                     = 51763,
                 
            //================ Status  ========================
            EventCodeElapsedTimes_1          =53001,
            /// <summary>
            /// The 61 elapsed times follow EventCodeElapsedTimes_n = 52999 + 2n, so time 2 is
            /// 53003. EventCodeTimesRegisters lists all 61 in this order.
            /// </summary>
            EventCodeElapsedTimes_2          =53003,
            EventCodeElapsedTimes_3          =53005,
            EventCodeElapsedTimes_4          =53007,
            EventCodeElapsedTimes_5          =53009,
            EventCodeElapsedTimes_6          =53011,
            EventCodeElapsedTimes_7          =53013,
            EventCodeElapsedTimes_8          =53015,
            EventCodeElapsedTimes_9          =53017,
            /// <summary>
            /// Time 10 is 52999 + 20 = 53019.
            /// </summary>
            EventCodeElapsedTimes_10         =53019,
            EventCodeElapsedTimes_11         =53021,
            EventCodeElapsedTimes_12         =53023,
            EventCodeElapsedTimes_13         =53025,
            EventCodeElapsedTimes_14         =53027,
            EventCodeElapsedTimes_15         =53029,
            EventCodeElapsedTimes_16         =53031,
            EventCodeElapsedTimes_17         =53033,
            EventCodeElapsedTimes_18         =53035,
            EventCodeElapsedTimes_19         =53037,
            /// <summary>
            /// Time 20 is 52999 + 40 = 53039.
            /// </summary>
            EventCodeElapsedTimes_20         =53039,
            EventCodeElapsedTimes_21         =53041,
            EventCodeElapsedTimes_22         =53043,
            EventCodeElapsedTimes_23         =53045,
            EventCodeElapsedTimes_24         =53047,
            EventCodeElapsedTimes_25         =53049,
            EventCodeElapsedTimes_26         =53051,
            EventCodeElapsedTimes_27         =53053,
            EventCodeElapsedTimes_28         =53055,
            EventCodeElapsedTimes_29         =53057,
            /// <summary>
            /// Time 30 is 52999 + 60 = 53059.
            /// </summary>
            EventCodeElapsedTimes_30         =53059,
            EventCodeElapsedTimes_31         =53061,
            EventCodeElapsedTimes_32         =53063,
            EventCodeElapsedTimes_33         =53065,
            EventCodeElapsedTimes_34         =53067,
            EventCodeElapsedTimes_35         =53069,
            EventCodeElapsedTimes_36         =53071,
            EventCodeElapsedTimes_37         =53073,
            EventCodeElapsedTimes_38         =53075,
            EventCodeElapsedTimes_39         =53077,
            /// <summary>
            /// Time 40 is 52999 + 80 = 53079.
            /// </summary>
            EventCodeElapsedTimes_40         =53079,
            EventCodeElapsedTimes_41         =53081,
            EventCodeElapsedTimes_42         =53083,
            EventCodeElapsedTimes_43         =53085,
            EventCodeElapsedTimes_44         =53087,
            EventCodeElapsedTimes_45         =53089,
            EventCodeElapsedTimes_46         =53091,
            EventCodeElapsedTimes_47         =53093,
            EventCodeElapsedTimes_48         =53095,
            EventCodeElapsedTimes_49         =53097,
            /// <summary>
            /// Time 50 is 52999 + 100 = 53099.
            /// </summary>
            EventCodeElapsedTimes_50         =53099,
            EventCodeElapsedTimes_51         =53101,
            EventCodeElapsedTimes_52         =53103,
            EventCodeElapsedTimes_53         =53105,
            EventCodeElapsedTimes_54         =53107,
            EventCodeElapsedTimes_55         =53109,
            EventCodeElapsedTimes_56         =53111,
            EventCodeElapsedTimes_57         =53113,
            EventCodeElapsedTimes_58         =53115,
            EventCodeElapsedTimes_59         =53117,
            /// <summary>
            /// Time 60 is 52999 + 120 = 53119.
            /// </summary>
            EventCodeElapsedTimes_60         =53119,
            /// <summary>
            /// Last time, 52999 + 122 = 53121. The event codes start at the next address.
            /// </summary>
            EventCodeElapsedTimes_61         =53121,

            /// <summary>
            /// Event codes follow EventCode_n = 53121 + 2n. Each code sits 122 above its elapsed
            /// time: 53123 − 53001 = 122, and 53243 − 53121 = 122 for n = 61. EventCodeRegisters
            /// lists them in this order.
            /// </summary>
            EventCode_1                      =53123,
            EventCode_2                      =53125,
            EventCode_3                      =53127,
            EventCode_4                      =53129,
            EventCode_5                      =53131,
            EventCode_6                      =53133,
            EventCode_7                      =53135,
            EventCode_8                      =53137,
            EventCode_9                      =53139,
            /// <summary>
            /// Code 10 is 53121 + 20 = 53141, paired with elapsed time 10 at 53019.
            /// </summary>
            EventCode_10                     =53141,
            EventCode_11                     =53143,
            EventCode_12                     =53145,
            EventCode_13                     =53147,
            EventCode_14                     =53149,
            EventCode_15                     =53151,
            EventCode_16                     =53153,
            EventCode_17                     =53155,
            EventCode_18                     =53157,
            EventCode_19                     =53159,
            /// <summary>
            /// Code 20 is 53121 + 40 = 53161.
            /// </summary>
            EventCode_20                     =53161,
            EventCode_21                     =53163,
            EventCode_22                     =53165,
            EventCode_23                     =53167,
            EventCode_24                     =53169,
            EventCode_25                     =53171,
            EventCode_26                     =53173,
            EventCode_27                     =53175,
            EventCode_28                     =53177,
            EventCode_29                     =53179,
            /// <summary>
            /// Code 30 is 53121 + 60 = 53181.
            /// </summary>
            EventCode_30                     =53181,
            EventCode_31                     =53183,
            EventCode_32                     =53185,
            EventCode_33                     =53187,
            EventCode_34                     =53189,
            EventCode_35                     =53191,
            EventCode_36                     =53193,
            EventCode_37                     =53195,
            EventCode_38                     =53197,
            EventCode_39                     =53199,
            /// <summary>
            /// Code 40 is 53121 + 80 = 53201.
            /// </summary>
            EventCode_40                     =53201,
            EventCode_41                     =53203,
            EventCode_42                     =53205,
            EventCode_43                     =53207,
            EventCode_44                     =53209,
            EventCode_45                     =53211,
            EventCode_46                     =53213,
            EventCode_47                     =53215,
            EventCode_48                     =53217,
            EventCode_49                     =53219,
            /// <summary>
            /// Code 50 is 53121 + 100 = 53221.
            /// </summary>
            EventCode_50                     =53221,
            EventCode_51                     =53223,
            EventCode_52                     =53225,
            EventCode_53                     =53227,
            EventCode_54                     =53229,
            EventCode_55                     =53231,
            EventCode_56                     =53233,
            EventCode_57                     =53235,
            EventCode_58                     =53237,
            EventCode_59                     =53239,
            /// <summary>
            /// Code 60 is 53121 + 120 = 53241.
            /// </summary>
            EventCode_60                     =53241,
            /// <summary>
            /// Last code, 53121 + 122 = 53243. The error counts begin at 53401.
            /// </summary>
            EventCode_61                     =53243,

            /// <summary>
            /// Follower k's count sits at 53399 + 2k, so Fwr8 is 53415. IRR_Mars1 and
            /// SYS_RDE300i_COM_ERRCNT alias this first address, and AuxErrCntRegisters lists Fwr1
            /// to Fwr3.
            /// </summary>
            ComErrCnt_Fwr1                   =53401,
            /// <summary>
            /// 53399 + 4 = 53403.
            /// </summary>
            ComErrCnt_Fwr2                   =53403,
            /// <summary>
            /// 53399 + 6 = 53405, the last address in AuxErrCntRegisters.
            /// </summary>
            ComErrCnt_Fwr3                   =53405,
            /// <summary>
            /// 53399 + 8 = 53407.
            /// </summary>
            ComErrCnt_Fwr4                   =53407,
            /// <summary>
            /// 53399 + 10 = 53409.
            /// </summary>
            ComErrCnt_Fwr5                   =53409,
            /// <summary>
            /// 53399 + 12 = 53411.
            /// </summary>
            ComErrCnt_Fwr6                   =53411,
            /// <summary>
            /// 53399 + 14 = 53413.
            /// </summary>
            ComErrCnt_Fwr7                   =53413,
            /// <summary>
            /// 53399 + 16 = 53415, the last follower count.
            /// </summary>
            ComErrCnt_Fwr8                   =53415,
            /// <summary>
            /// SYS_MARS_COM_ERRCNT aliases this address, 53417. Mars unit 2's count follows at
            /// 53419.
            /// </summary>
            ComErrCnt_Mars_1                 =53417,
            /// <summary>
            /// Mars unit 2's count, 53417 + 2.
            /// </summary>
            ComErrCnt_Mars_2                 =53419,
            /// <summary>
            /// SYS_RC22_COM_ERRCNT aliases this address, 53421. The four RC22 counts run 53421 to
            /// 53427.
            /// </summary>
            ComErrCnt_RC22_1                 =53421,
            /// <summary>
            /// RC22 unit 2's count, 53423.
            /// </summary>
            ComErrCnt_RC22_2                 =53423,
            /// <summary>
            /// RC22 unit 3's count, 53425.
            /// </summary>
            ComErrCnt_RC22_3                 =53425,
            /// <summary>
            /// RC22 unit 4's count, 53427.
            /// </summary>
            ComErrCnt_RC22_4                 =53427,

            /// <summary>
            /// SYS_EVENT_DVC_ACTIVE_ARR aliases this address, 53429.
            /// </summary>
            ComOverallStatus_RDE300i         =53429,
            /// <summary>
            /// SYS_EVENT_MARS_DVC_STATUS aliases this address, 53431.
            /// </summary>
            ComOverallStatus_Mars            =53431,
            /// <summary>
            /// SYS_EVENT_RC22_DVC_FLAGS aliases this address, 53433, the last of the 17 values from
            /// 53401.
            /// </summary>
            ComOverallStatus_RC22            =53433,

            //================ Info  ========================
            // firmware board register
            PN_Fwr1                          = 55001,
            /// <summary>
            /// Follower 1's info fields run 55001 to 55013, two apart. Each later follower repeats
            /// them 100 higher.
            /// </summary>
            PN_Sfx_Fwr1                      =55003,
            /// <summary>
            /// Position 2 of DeviceRegisters[1].
            /// </summary>
            PN_Rev_Fwr1                      =55005,
            /// <summary>
            /// Position 3 of DeviceRegisters[1].
            /// </summary>
            SN_Fwr1                          =55007,
            /// <summary>
            /// Position 4 of DeviceRegisters[1].
            /// </summary>
            Combo_Fwv_Fwr1                   =55009,
            /// <summary>
            /// Position 5 of DeviceRegisters[1].
            /// </summary>
            LS_Fwv_Fwr1                      =55011,
            /// <summary>
            /// Position 6, the last of DeviceRegisters[1].
            /// </summary>
            HS_Fwv_Fwr1                      =55013,

            /// <summary>
            /// Follower 2's info base: 55001 + 100 = 55101.
            /// </summary>
            PN_Fwr2                          =55101,
            PN_Sfx_Fwr2                      =55103,
            PN_Rev_Fwr2                      =55105,
            SN_Fwr2                          =55107,
            Combo_Fwv_Fwr2                   =55109,
            LS_Fwv_Fwr2                      =55111,
            HS_Fwv_Fwr2                      =55113,

            /// <summary>
            /// Follower 3's info base: 55001 + 200 = 55201.
            /// </summary>
            PN_Fwr3                          =55201,
            PN_Sfx_Fwr3                      =55203,
            PN_Rev_Fwr3                      =55205,
            SN_Fwr3                          =55207,
            Combo_Fwv_Fwr3                   =55209,
            LS_Fwv_Fwr3                      =55211,
            HS_Fwv_Fwr3                      =55213,

            /// <summary>
            /// Follower 4's info base: 55001 + 300 = 55301.
            /// </summary>
            PN_Fwr4                          =55301,
            PN_Sfx_Fwr4                      =55303,
            PN_Rev_Fwr4                      =55305,
            SN_Fwr4                          =55307,
            Combo_Fwv_Fwr4                   =55309,
            LS_Fwv_Fwr4                      =55311,
            HS_Fwv_Fwr4                      =55313,

            /// <summary>
            /// Follower 5's info base: 55001 + 400 = 55401.
            /// </summary>
            PN_Fwr5                          =55401,
            PN_Sfx_Fwr5                      =55403,
            PN_Rev_Fwr5                      =55405,
            SN_Fwr5                          =55407,
            Combo_Fwv_Fwr5                   =55409,
            LS_Fwv_Fwr5                      =55411,
            HS_Fwv_Fwr5                      =55413,

            /// <summary>
            /// Follower 6's info base: 55001 + 500 = 55501.
            /// </summary>
            PN_Fwr6                          =55501,
            PN_Sfx_Fwr6                      =55503,
            PN_Rev_Fwr6                      =55505,
            SN_Fwr6                          =55507,
            Combo_Fwv_Fwr6                   =55509,
            LS_Fwv_Fwr6                      =55511,
            HS_Fwv_Fwr6                      =55513,

            /// <summary>
            /// Follower 7's info base: 55001 + 600 = 55601.
            /// </summary>
            PN_Fwr7                          =55601,
            PN_Sfx_Fwr7                      =55603,
            PN_Rev_Fwr7                      =55605,
            SN_Fwr7                          =55607,
            Combo_Fwv_Fwr7                   =55609,
            LS_Fwv_Fwr7                      =55611,
            HS_Fwv_Fwr7                      =55613,

            /// <summary>
            /// Follower 8's info base: 55001 + 700 = 55701, the last list of DeviceRegisters.
            /// </summary>
            PN_Fwr8                          =55701,
            PN_Sfx_Fwr8                      =55703,
            PN_Rev_Fwr8                      =55705,
            SN_Fwr8                          =55707,
            Combo_Fwv_Fwr8                   =55709,
            LS_Fwv_Fwr8                      =55711,
            HS_Fwv_Fwr8                      =55713,

            // Mars board register
            PN_Mars_1                        =55801,
            /// <summary>
            /// Position 1 of MarsDeviceInfo[0]. The Mars info blocks continue the 100 step after
            /// follower 8's 55701: 55801 and 55901.
            /// </summary>
            PN_SFX_Mars_1                    =55803,
            PN_Rev_Mars_1                    =55805,
            SN_Mars_1                        =55807,
            Fwv_Mars_1                       =55809,

            /// <summary>
            /// Mars unit 2's base, 55901, which is MarsDeviceInfo[1].
            /// </summary>
            PN_Mars_2                        =55901,
            PN_SFX_Mars_2                    =55903,
            PN_Rev_Mars_2                    =55905,
            SN_Mars_2                        =55907,
            Fwv_Mars_2                       =55909,

            // RC22 boards register
            PN_RC22_1						 =56001,    ///< PN info
            /// <summary>
            /// Position 1 of RC22DeviceInfo[0]. The RC22 info blocks continue the 100 step from
            /// 56001.
            /// </summary>
            PN_SFX_RC22_1						 =56003,
            PN_Rev_RC22_1						 =56005,
            SN_RC22_1							   =56007,    ///< SN info
            Fwv_RC22_1						   =56009,    ///<FWV info

            /// <summary>
            /// RC22 unit 2's base, 56101.
            /// </summary>
            PN_RC22_2						     =56101,    ///< PN info
            PN_SFX_RC22_2						 =56103,
            PN_Rev_RC22_2						 =56105,
            SN_RC22_2							   =56107,    ///< SN info
            Fwv_RC22_2						   =56109,    ///<FWV info

            /// <summary>
            /// RC22 unit 3's base, 56201.
            /// </summary>
            PN_RC22_3						     =56201,    ///< PN info
            PN_SFX_RC22_3						 =56203,
            PN_Rev_RC22_3						 =56205,
            SN_RC22_3							   =56207,    ///< SN info
            Fwv_RC22_3						   =56209,    ///<FWV info

            /// <summary>
            /// RC22 unit 4's base, 56301, the last list of RC22DeviceInfo.
            /// </summary>
            PN_RC22_4						     =56301,    ///< PN info
            PN_SFX_RC22_4						 =56303,
            PN_Rev_RC22_4						 =56305,
            SN_RC22_4							   =56307,    ///< SN info
            Fwv_RC22_4						   =56309,    ///<FWV info

            //================ DEBUG SERIAL NUMBER  ========================
            sn_2                            = 15001,
            /// <summary>
            /// Registers labels this "Serial Number Follower 3". These debug entries are the last
            /// rows of Registers.
            /// </summary>
            sn_3                            = 15003,
            /// <summary>
            /// Labelled "Serial Number Follower 4" in Registers.
            /// </summary>
            sn_4                            = 15005,

            // Names the program reads, each standing for a register above. Empty
            // stands for a name with no register in this map.
            CFG_CONFIG = DeviceConfig,
            /// <summary>
            /// An alias is the same enum value, not a separate member at runtime.
            /// RegisterAddress.Configuration == RegisterAddress.DeviceConfig is true, a switch
            /// cannot list both as case labels, and Enum.ToString or Enum.GetName on 50123 may
            /// return any of DeviceConfig, CFG_CONFIG or Configuration, so code should not depend
            /// on which name comes back.
            /// </summary>
            Configuration = DeviceConfig,
            /// <summary>
            /// Resolves to 50113, the high-side firmware revision and the last field of
            /// DeviceRegisters[0].
            /// </summary>
            CFG_FW_REVISION = FirmwareRevisionHighSide,
            /// <summary>
            /// Resolves to 50127, the same value as CfgFiltRde and NumMARS.
            /// </summary>
            CFG_NUM_RDE300i_DEVICES = NumRde300iFollowers,
            /// <summary>
            /// Resolves to 50129.
            /// </summary>
            CFG_NUM_MARS_DEVICES = NumMarsFwrs,
            /// <summary>
            /// Resolves to 50131.
            /// </summary>
            CFG_NUM_RC22_DEVICES = NumRC22Fwrs,
            /// <summary>
            /// Resolves to 50127.
            /// </summary>
            CfgFiltRde = NumRde300iFollowers,
            /// <summary>
            /// Resolves to 50129.
            /// </summary>
            CfgFiltMars = NumMarsFwrs,
            /// <summary>
            /// Resolves to 50131.
            /// </summary>
            CfgFiltRC22 = NumRC22Fwrs,
            /// <summary>
            /// Resolves to 50127, the NumRde300iFollowers address. NMARSModules on the next line is
            /// the name that resolves to 50129.
            /// </summary>
            NumMARS = NumRde300iFollowers,
            /// <summary>
            /// Resolves to 50129.
            /// </summary>
            NMARSModules = NumMarsFwrs,
            /// <summary>
            /// Resolves to 50131.
            /// </summary>
            RC22MBConn = NumRC22Fwrs,
            /// <summary>
            /// Resolves to Ping at 50201. DeviceAddress below is the name that resolves to
            /// RTU_Address at 50001.
            /// </summary>
            COMM_MODBUS_ADDR = Ping,
            /// <summary>
            /// Resolves to 50201, the same as COMM_MODBUS_ADDR.
            /// </summary>
            PingResponse = Ping,
            /// <summary>
            /// Resolves to 50101, the first field of DeviceRegisters[0].
            /// </summary>
            COMM_DVC_PART_CODE = PartNumber,
            /// <summary>
            /// Resolves to 50103.
            /// </summary>
            COMM_DBID = PartNumberSuffix,
            /// <summary>
            /// Resolves to 50107, the same value CommRegisters gives COMM_DVC_SERIAL_NO.
            /// </summary>
            COMM_DVC_SERIAL_NO = SerialNumber,
            /// <summary>
            /// Resolves to 50001, which is second in ModbusSettingRegisters.
            /// </summary>
            DeviceAddress = RTU_Address,
            /// <summary>
            /// Resolves to 50313, labelled "Write Default User Memory" in Registers.
            /// </summary>
            LockRegisters = DefaultUserMemory,
            /// <summary>
            /// Resolves to 50901, the same value as CommRegisters.COMM_CAL_UNLOCK.
            /// </summary>
            TesterOverrideLock = Unlock,
            /// <summary>
            /// Resolves to 50903.
            /// </summary>
            TesterOverrideReq = TestOverride,
            /// <summary>
            /// Resolves to 50115, which has no Registers row.
            /// </summary>
            IoRefresh = RefreshFirmwareRevsion,
            /// <summary>
            /// Resolves to 1001, the first address of the leader block and the only entry of
            /// StatusRegisters.
            /// </summary>
            FreqHz = Status_Me,
            /// <summary>
            /// Resolves to 50141.
            /// </summary>
            fs_Hz = IvTriggerMode,
            /// <summary>
            /// Resolves to 51001, the first of the nine range readings.
            /// </summary>
            HSMVolt = I_mod_10A,
            /// <summary>
            /// Resolves to 51101, index 1 (serialNumber) in highSideCalRegisters.
            /// </summary>
            I_Iso_HS1_500mA_TEMP_C = hsCalSN,
            /// <summary>
            /// Resolves to 51301, the first entry of ModuleCalibrationRegisters.
            /// </summary>
            CalMod1u0_0mV = IrradianceRef,
            // Its 61 floats are the event codes the event queue viewer shows.
            EventLogTimestampUTC = EventCode_1,
            /// <summary>
            /// Resolves to 50603.
            /// </summary>
            IVCurvePoints = NumIvDataPoints,
            /// <summary>
            /// Resolves to 1123, the first of the 100 voltage points.
            /// </summary>
            V_Curve1_VoltsStart = IvCurveVoltages_1,
            /// <summary>
            /// Resolves to 1323, the first of the 100 current points, 200 above the first voltage.
            /// </summary>
            I_Curve1_AmpsStart = IvCurveCurrents_1,
            // Per-unit output blocks, 1000 apart: 28 floats per follower, one per Mars and per
            // RC22, five for the cell wash.
            OutputsMars1Abs_nA = Status_F1,
            /// <summary>
            /// Resolves to 10001, the single address in Mars_MeasurementsRegisters[0].
            /// </summary>
            OutputsModule1_nA = Tloss_Mars1,
            /// <summary>
            /// Resolves to 12001, the single address in RC22_MeasurementsRegisters[0].
            /// </summary>
            OutputsRc22OutNull = Irradiance_RC22_1,
            /// <summary>
            /// Resolves to 16001, the first of the five cell wash values.
            /// </summary>
            OutputsDcLoad1V = Status_CellWash,
            // Its 17 floats are the aux COM error counts and statuses, 53401-53433.
            IRR_Mars1 = ComErrCnt_Fwr1,
            /// <summary>
            /// Resolves to 1031.
            /// </summary>
            MEAS_PMP = ModPmax_Me,
            /// <summary>
            /// Resolves to 1037.
            /// </summary>
            MEAS_Isc = ModIsc_Me,
            /// <summary>
            /// Resolves to 1007.
            /// </summary>
            MEAS_P_OUTPUT = PerfIdxPmax_Me,
            /// <summary>
            /// Resolves to 1009.
            /// </summary>
            MEAS_I_OUTPUT = PerfIdxIsc_Me,
            /// <summary>
            /// Resolves to 51329, the same as the CommRegisters member of this name.
            /// </summary>
            MEAS_LIM_NORM_FTOR_PMAX = NormalizationPmax,
            // These only hide rows of the leader's list; the averaged indexes stay shown.
            MEAS_PMP_NORMED_FTOR = Empty,
            /// <summary>
            /// Resolves to 0, like every alias of Empty. No Registers row is built with address 0.
            /// </summary>
            MEAS_Isc_NORMED_FTOR = Empty,
            /// <summary>
            /// Resolves to 0.
            /// </summary>
            MEAS_I_OUTPUT_NORMED_FTOR = Empty,
            /// <summary>
            /// Resolves to 0.
            /// </summary>
            MEAS_GLOBAL_IRRADIANCE = Empty,
            /// <summary>
            /// Resolves to 0.
            /// </summary>
            MEAS_DIFFUSE_IRRADIANCE = Empty,
            /// <summary>
            /// Resolves to 53429.
            /// </summary>
            SYS_EVENT_DVC_ACTIVE_ARR = ComOverallStatus_RDE300i,
            /// <summary>
            /// Resolves to 53431.
            /// </summary>
            SYS_EVENT_MARS_DVC_STATUS = ComOverallStatus_Mars,
            /// <summary>
            /// Resolves to 53433.
            /// </summary>
            SYS_EVENT_RC22_DVC_FLAGS = ComOverallStatus_RC22,
            /// <summary>
            /// Resolves to 53401, the same as IRR_Mars1.
            /// </summary>
            SYS_RDE300i_COM_ERRCNT = ComErrCnt_Fwr1,
            /// <summary>
            /// Resolves to 53417.
            /// </summary>
            SYS_MARS_COM_ERRCNT = ComErrCnt_Mars_1,
            /// <summary>
            /// Resolves to 53421.
            /// </summary>
            SYS_RC22_COM_ERRCNT = ComErrCnt_RC22_1,
            /// <summary>
            /// Resolves to 50607 in the test-settings range, not to the 1701 that normStatusGLB
            /// uses.
            /// </summary>
            normStatusLDR = NormState,
            /// <summary>
            /// Resolves to 1701.
            /// </summary>
            normStatusGLB = NormStatus,
            /// <summary>
            /// Resolves to 1703.
            /// </summary>
            normCodeGLB = NormCode,
            /// <summary>
            /// Resolves to 50155, the same value as RDE300I_EDIT_RDE300I_CONFIG_ADDRESS, so a
            /// lookup keyed by one name finds an entry stored under the other.
            /// </summary>
            SETTING_IRRADIANCE_THRESHOLD = IrradianceThreshold,
            /// <summary>
            /// Resolves to 50159, the same value as RDE300I_EDIT_MARS_CONFIG_ADDRESS.
            /// </summary>
            SETTING_REAR_IR_UNIFORMITY_THRESHOLD = RearIrrUniformityThresh,
            /// <summary>
            /// Resolves to 50147, the same value as RDE300I_EDIT_LIGHT_SOAK_SENSOR_CONFIG_ADDRESS.
            /// </summary>
            FULL_SWEEPS = FullSweepsEnable,
            /// <summary>
            /// Resolves to 50149, the same value as RDE300I_EDIT_IV_TRIGGER_MODE_CONFIG_ADDRESS.
            /// </summary>
            MINIPMAX_OR_SCENE9_SLOW = MiniSweepsEnable,
            /// <summary>
            /// Resolves to 50157, the same value as RDE300I_EDIT_DCSS_CONFIG_ADDRESS.
            /// </summary>
            ESTIMATE_FULLSWEEP_TOGGLE = CurveEstimateEnable,
            /// <summary>
            /// Resolves to 50141, the same value as RDE300I_EDIT_NUM_FOLLOWERS_CONFIG_ADDRESS.
            /// </summary>
            EXTTRIGGER = IvTriggerMode,
            // The configuration options are keyed by these and looked up by the six above.
            RDE300I_EDIT_RDE300I_CONFIG_ADDRESS = IrradianceThreshold,
            /// <summary>
            /// Resolves to 50159.
            /// </summary>
            RDE300I_EDIT_MARS_CONFIG_ADDRESS = RearIrrUniformityThresh,
            /// <summary>
            /// Resolves to 50147.
            /// </summary>
            RDE300I_EDIT_LIGHT_SOAK_SENSOR_CONFIG_ADDRESS = FullSweepsEnable,
            /// <summary>
            /// Resolves to 50149.
            /// </summary>
            RDE300I_EDIT_IV_TRIGGER_MODE_CONFIG_ADDRESS = MiniSweepsEnable,
            /// <summary>
            /// Resolves to 50157.
            /// </summary>
            RDE300I_EDIT_DCSS_CONFIG_ADDRESS = CurveEstimateEnable,
            /// <summary>
            /// Resolves to 50141, so a key stored under this name equals EXTTRIGGER.
            /// </summary>
            RDE300I_EDIT_NUM_FOLLOWERS_CONFIG_ADDRESS = IvTriggerMode,
        }

        /// <summary>
        /// Command registers the program writes under these names.
        /// </summary>
        public enum CommRegisters
        {
            /// <summary>
            /// Each member is cast from a RegisterAddress constant, so these values follow the map
            /// above if an address there changes. Converting back needs an explicit cast, and the
            /// result may print under any alias sharing its value.
            /// </summary>
            COMM_DVC_SERIAL_NO = (int)RegisterAddress.SerialNumber,
            /// <summary>
            /// Equals 50901. Cast back to RegisterAddress it matches Unlock and TesterOverrideLock
            /// alike.
            /// </summary>
            COMM_CAL_UNLOCK = (int)RegisterAddress.Unlock,
            /// <summary>
            /// Equals 50801, labelled "Enter Low Side Bootloader " in Registers.
            /// </summary>
            COMM_CONTROL = (int)RegisterAddress.BootloaderLowSide,
            /// <summary>
            /// Equals 103, two above IvTrigger in the command range.
            /// </summary>
            MEAS_NORM_COMMAND_PULSE = (int)RegisterAddress.NormTrigger,
            /// <summary>
            /// Equals 51329, the same value as RegisterAddress.MEAS_LIM_NORM_FTOR_PMAX.
            /// </summary>
            MEAS_LIM_NORM_FTOR_PMAX = (int)RegisterAddress.NormalizationPmax,
        }

        /// <summary>
        /// Holds one command address under the name SYS_FACTORY_DATA_COMMAND. Its value is cast
        /// from RegisterAddress, so it follows that map.
        /// </summary>
        public enum SystemEventRegisters
        {
            /// <summary>
            /// Equals 50309, labelled "Erase Ext Flash" in Registers.
            /// </summary>
            SYS_FACTORY_DATA_COMMAND = (int)RegisterAddress.EraseMemory,
        }

        /// <summary>
        /// high side calibration registers
        /// </summary>
        public enum highSideCalRegisters
        {
            /// <summary>
            /// These are positions in the high-side calibration table, numbered by implicit enum
            /// increments from 0 to 80, not Modbus addresses. startMarker takes 0, so serialNumber
            /// is 1.
            /// </summary>
            startMarker = 0,
            /// <summary>
            /// Index 1, which RegisterAddress places at hsCalSN, 51101.
            /// </summary>
            serialNumber,
            /// <summary>
            /// Index 2, at hsCalPN, 51103.
            /// </summary>
            partNumber,
            partNumberSfx,
            partNumberRev,
            /// <summary>
            /// Index 5, at hsCalDate, 51109.
            /// </summary>
            calDate,
            calTime,
            /// <summary>
            /// Index 7, at hsCalLoadDrvrRev, 51113.
            /// </summary>
            loadDriverRev,
            rsvd2,
            rsvd3,
            /// <summary>
            /// Index 10, the last header field, at 51119.
            /// </summary>
            rsvd4,

            /// <summary>
            /// Indexes 11 to 16 belong to the 30 A module range. RegisterAddress stores the 10 A
            /// range first, so 51099 + 2·11 = 51121 is I_mod_10A_C0, and the 30 A range starts at
            /// 51133.
            /// </summary>
            I_mod_30A_C0,
            I_mod_30A_C1,
            I_mod_30A_C2,
            I_mod_30A_C3,
            I_mod_30A_T0,
            I_mod_30A_T1,

            /// <summary>
            /// Indexes 17 to 22. By the header rule, 51099 + 34 = 51133, which is I_mod_30A_C0's
            /// address.
            /// </summary>
            I_mod_10A_C0,
            I_mod_10A_C1,
            I_mod_10A_C2,
            I_mod_10A_C3,
            I_mod_10A_T0,
            I_mod_10A_T1,

            /// <summary>
            /// Indexes 23 to 28, ahead of the 50 V range here. The address map stores 50 V first,
            /// at 51145.
            /// </summary>
            V_mod_250V_C0,
            V_mod_250V_C1,
            V_mod_250V_C2,
            V_mod_250V_C3,
            V_mod_250V_T0,
            V_mod_250V_T1,

            /// <summary>
            /// Indexes 29 to 34. Their address block starts at 51145, six slots before where the
            /// header rule would put index 29 (51157).
            /// </summary>
            V_mod_50V_C0,
            V_mod_50V_C1,
            V_mod_50V_C2,
            V_mod_50V_C3,
            V_mod_50V_T0,
            V_mod_50V_T1,

            /// <summary>
            /// Indexes 35 to 40. The address block starts at 51181.
            /// </summary>
            I_string_30A_C0,
            I_string_30A_C1,
            I_string_30A_C2,
            I_string_30A_C3,
            I_string_30A_T0,
            I_string_30A_T1,

            /// <summary>
            /// Indexes 41 to 46. The address block starts at 51169.
            /// </summary>
            I_string_10A_C0,
            I_string_10A_C1,
            I_string_10A_C2,
            I_string_10A_C3,
            I_string_10A_T0,
            I_string_10A_T1,

            /// <summary>
            /// Indexes 47 to 52. The address block starts at 51205.
            /// </summary>
            V_string_250V_C0,
            V_string_250V_C1,
            V_string_250V_C2,
            V_string_250V_C3,
            V_string_250V_T0,
            V_string_250V_T1,

            /// <summary>
            /// Indexes 53 to 58. The address block starts at 51193.
            /// </summary>
            V_string_50V_C0,
            V_string_50V_C1,
            V_string_50V_C2,
            V_string_50V_C3,
            V_string_50V_T0,
            V_string_50V_T1,

            /// <summary>
            /// Indexes 59 to 64, where index and address order agree again: 51099 + 118 = 51217.
            /// </summary>
            I_load_30A_C0,
            I_load_30A_C1,
            I_load_30A_C2,
            I_load_30A_C3,
            I_load_30A_T0,
            I_load_30A_T1,

            /// <summary>
            /// Index 65, which maps to _15vPv_offset at 51229.
            /// </summary>
            V15VPV_offset,
            /// <summary>
            /// Index 66, which maps to _15vPv_slope at 51231.
            /// </summary>
            V15VPV_slope ,
            V15VEXT_offset ,
            V15VEXT_slope,
            DAC0_offset,
            DAC0_slope,
            DAC1_offset,
            DAC1_slope,
            /// <summary>
            /// Index 73, which maps to load_ftor_lo_offset at 51245. The names differ between the
            /// two enums.
            /// </summary>
            load_ftor_offset,
            /// <summary>
            /// Index 74, which maps to load_ftor_lo_slope at 51247.
            /// </summary>
            load_ftor_slope,

            /// <summary>
            /// Index 75, which maps to 51249.
            /// </summary>
            Mod_vi_ftor_50,
            Mod_vi_ftor_250,
            Str_vi_ftor_50,
            Str_vi_ftor_250,
            load_ftor_hi_offset,
            /// <summary>
            /// Index 80, the highest, which maps to 51259. Only startMarker has an explicit value,
            /// so inserting or removing any member shifts every member after it.
            /// </summary>
            load_ftor_hi_slope
        };
    }    
}
