// ReSharper disable once CheckNamespace
namespace DALRIZO.Realtime.RTHardwareTestSchema
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once IdentifierTypo
    public static class SmartguardTests
    {
        /// <summary>
        /// Members take their implicit values in order from zero, so Mainboard_Serial_Number is 0
        /// and LAN_MAC_Address is 3; inserting a member before another shifts every value after it.
        /// </summary>
        public enum EDeviceInformation
        {
            Mainboard_Serial_Number = 0,
            Mainboard_Batch_Number,
            Mainboard_Production_Date,
            LAN_MAC_Address
        }

        /// <summary>
        /// Values run 0 to 4 in declaration order, so MSP_BSL_Version is 4; reordering members
        /// changes the number each name carries.
        /// </summary>
        public enum EGetSWVersionsReturnValue
        {
            Image_Version = 0,
            Bootloader_Version,
            Xilinx_Version,
            MSP_Version,
            MSP_BSL_Version
        }

        /// <summary>
        /// ADC_CH1 is 0, so each member's value is its channel number minus one, for example
        /// ADC_CH3 is 2.
        /// </summary>
        public enum EReadADCH1To3ReturnValue
        {
            ADC_CH1 = 0,
            ADC_CH2,
            ADC_CH3
        }

        /// <summary>
        /// Numbering restarts at zero here rather than continuing from the first three channels, so
        /// ADC_CH4 is 0 and ADC_CH6 is 2; a value from this enum only matches a channel when read
        /// against this enum.
        /// </summary>
        public enum EReadADCH4To6ReturnValue
        {
            ADC_CH4 = 0,
            ADC_CH5,
            ADC_CH6
        }

        /// <summary>
        /// The first member is CH2_VR22 at 0, so a channel number n has the value n minus 2, for
        /// example CH12_VR22 is 10; CH4_SR10 sits at 2 in the same sequence.
        /// </summary>
        public enum EReadDL3860ReturnValue
        {
            CH2_VR22 = 0,
            CH3_VR22,
            CH4_SR10,
            CH5_VR22,
            CH6_VR22,
            CH7_VR22,
            CH8_VR22,
            CH9_VR22,
            CH10_VR22,
            CH11_VR22,
            CH12_VR22
        }

        /// <summary>
        /// Input_PWR through Sensor_PWR take 0 to 4; the values 5 and 6 have no member, so casting
        /// either of them gives an unnamed enum value that Enum.IsDefined reports as undefined.
        /// </summary>
        public enum EReadInternalVoltagesReturnValue
        {
            Input_PWR = 0,
            PXA_3_3V,
            PXA_Core_1_25V,
            AiCap_PWR,
            Sensor_PWR,

            /// <summary>
            /// The explicit 7 restarts the count, so the following members are PXA_3_3V_Current 8,
            /// UART_FF_Current 9, AiCaP_Current 10 and Sensor_Current 11.
            /// </summary>
            Analog_PWR = 7,
            PXA_3_3V_Current,
            UART_FF_Current,
            AiCaP_Current,
            Sensor_Current
        }

        /// <summary>
        /// KEY_1 to KEY_6 take 0 to 5, so a key number k maps to k minus 1.
        /// </summary>
        public enum EReadKeypadTestResultReturnValue
        {
            KEY_1 = 0,
            KEY_2,
            KEY_3,
            KEY_4,
            KEY_5,
            KEY_6,
            /// <summary>
            /// KEY_Sequence_OK follows the six keys and takes 6.
            /// </summary>
            KEY_Sequence_OK
        }

        /// <summary>
        /// Values 0 to 3 pair each port's RX before its CTS: A RX 0, A CTS 1, B RX 2, B CTS 3.
        /// </summary>
        public enum EReadUARTAAndUARTBWakeupFlagReturnValue
        {
            UART_A_RX_Registered = 0,
            UART_A_CTS_Registered,
            UART_B_RX_Registered,
            UART_B_CTS_Registered
        }

        /// <summary>
        /// Only two members, UART_C_RX_Registered 0 and UART_IR_RX_Registered 1.
        /// </summary>
        public enum EReadUARTCAndUARTIRWakeupFlagReturnvalue
        {
            UART_C_RX_Registered = 0,
            UART_IR_RX_Registered
        }

        /// <summary>
        /// RX through RI take 0 to 4 in declaration order.
        /// </summary>
        public enum EReadUARTFFWakeupFlagReturnValue
        {
            RX_Registered = 0,
            CTS_Registered,
            DSR_Registered,
            DCD_Registered,
            RI_Registered
        }

        /// <summary>
        /// Every member has an explicit int value, so reordering lines keeps each number; related
        /// requests share a hundreds or tens block, and no two members in the shown list share a
        /// value.
        /// </summary>
        public enum ETestRequest
        {
            Toggle_All_LED_lights = 1000,

            Read_Device_Information = 1010,
            Set_Device_Information = 1011,

            Read_SW_Versions = 1020,

            Toggle_Sensor_Power = 1100,

            Toggle_AiCaP_Power = 1110,

            Toggle_Transmit_32768_Clock = 1200,
            Toggle_Transmit_RTC_CLK = 1210,
            Set_Real_Time_Clock = 1220,
            /// <summary>
            /// Sits one above Set_Real_Time_Clock at 1220, the same set-then-read pairing used by
            /// 1010 and 1011.
            /// </summary>
            Read_Real_Time_Clock = 1221,

            Test_Flash1 = 1230,
            Test_Flash2 = 1231,
            Test_8Mb_Config_Flash = 1232,
            Test_64Mb_Config_Flash = 1233,
            Test_FRAM = 1234,
            Test_SD_Card = 1235,
            /// <summary>
            /// Card detect takes 1236, the next number after the 1230 to 1235 memory tests.
            /// </summary>
            Read_SD_Card_Detect = 1236,

            Enter_Sleep = 1240,

            Read_Reset_Status = 1250,

            Read_Internal_Voltages = 1260,

            Start_Keypad_App = 1300,
            Read_Keypad_Test_Result = 1301,

            Delete_UART_FF_Wakeup_Flag = 1400,
            Set_UART_FF_RTS_High_And_Verify_CTS_High = 1401,
            Set_UART_FF_RTS_Low_And_Verify_CTS_Low = 1402,
            Set_UART_FF_DTR_High_And_Verify_DSR_High = 1403,
            Set_UART_FF_DTR_Low_And_Verify_DSR_Low = 1404,
            Verify_UART_FF_DCD_High = 1405,
            Verify_UART_FF_DCD_Low = 1406,
            Verify_UART_FF_RI_High = 1407,
            Verify_UART_FF_RI_Low = 1408,
            Read_UART_FF_Wakeup_Flag = 1409,

            Set_UART_IR_To_RS422 = 1410,
            Delete_UART_IR_Wakeup_Flag = 1411,
            Test_UART_IR_TX_RX = 1412,
            Read_UART_IR_Wakeup_Flag = 1413,

            /// <summary>
            /// Placed after Read_UART_IR_Wakeup_Flag, it takes 1414, the next free number in the
            /// 1410 block.
            /// </summary>
            Set_UART_IR_To_RS232  = 1414,

            Toggle_RS_3_3V = 1500,

            Delete_UART_A_And_UART_B_Wakeup_Flag = 1510,
            Test_UART_A_TX_UART_B_RX = 1511,
            Test_UART_B_TX_UART_A_RX = 1512,
            Set_UART_A_RTS_High_And_Verify_UART_B_CTS_High = 1513,
            Set_UART_A_RTS_Low_And_Verify_UART_B_CTS_Low = 1514,
            Set_UART_B_RTS_High_And_Verify_UART_A_CTS_High = 1515,
            Set_UART_B_RTS_Low_And_Verify_UART_A_CTS_Low = 1516,
            Read_UART_A_And_UART_B_Wakeup_Flag = 1517,

            Delete_UART_C_And_UART_IR_Wakeup_Flag = 1520,
            Set_UART_C_And_UART_IR_To_RS232 = 1521,
            Test_UART_C_TX_UART_IR_RX = 1522,
            Test_UART_IR_TX_UART_C_RX = 1523,
            Set_UART_C_And_UART_IR_To_RS422 = 1524,
            Read_UART_C_And_UART_IR_Wakeup_Flag = 1525,

            Delete_UART_D_Wakeup_Flag = 1530,
            Set_UART_D_And_UART_IR_To_RS232 = 1531,
            Test_UART_D_TX_UART_IR_RX = 1532,
            Test_UART_IR_TX_UART_D_RX = 1533,
            Set_UART_D_And_UART_IR_To_RS422 = 1534,
            Read_UART_D_Wakeup_Flag = 1535,

            Delete_UART_BT_Wakeup_Flag = 1600,
            Toggle_UART_IR_PWR = 1610,
            Read_DL3860 = 1620,
            Read_UART_BT_Wakeup_Flag = 1630,
            Enable_UART_BT_PWR_Without_Softstart_For_1_Second = 1650,
            Enable_UART_BT_PWR_With_Softstart_For_1_Second = 1651,

            Toggle_LAN_3_3V = 1700,
            Read_LAN_IP = 1701,
            Toggle_LAN_Chip = 1702,
            Read_LAN_Chip_Enabled = 1703,

            Toggle_FET_For_33V_To_AD = 1800,
            Toggle_ADC1_5_1V = 1801,
            Toggle_ADC1_5V_Ref = 1802,
            Read_AD_CH_1_To_3 = 1810,

            Toggle_ADC2_51V = 1900,
            Toggle_ADC2_5V_Ref = 1901,
            Read_AD_CH_4_To_6 = 1910,

            /// <summary>
            /// Within each input the state reading ends in 0 and the frequency reading in 1, here
            /// 2000 and 2001.
            /// </summary>
            Read_Pulse_In_1_State = 2000,
            Read_Pulse_In_1_Frequency = 2001,

            Read_Opto_In_1_State = 2010,
            Read_Opto_In_1_Frequency = 2011,

            /// <summary>
            /// Input 2 repeats the input 1 layout 100 higher, so 2100 and 2101 mirror 2000 and
            /// 2001, and 2110 and 2111 mirror 2010 and 2011.
            /// </summary>
            Read_Pulse_In_2_State = 2100,
            Read_Pulse_In_2_Frequency = 2101,

            Read_Opto_In_2_State = 2110,
            Read_Opto_In_2_Frequency = 2111,

            Test_AiCaP_Sensor = 2210,

            Enable_CTRL_PWR_1_For_1_Second = 2300,
            Enable_CTRL_PWR_2_For_1_Second = 2301,
            Enable_ANALOG_1_PWR_For_1_Second = 2302,
            Enable_ANALOG_2_PWR_For_1_Second = 2303,
            Enable_ANALOG_3_PWR_For_1_Second = 2304,
            /// <summary>
            /// In these pairs the Without_Softstart member ends in 0 and the With_Softstart member
            /// ends in 1, for example 2310 and 2311.
            /// </summary>
            Enable_AiCaP_PWR_Without_Softstart_For_1_Second = 2310,
            Enable_AiCaP_PWR_With_Softstart_For_1_Second = 2311,
            Enable_UART_IR_PWR_Without_Softstart_For_1_Second = 2320,
            Enable_UART_IR_PWR_With_Softstart_For_1_Seconds = 2321,
            Enable_UART_FF_PWR_With_Direct_Voltage_Without_Softstart_For_1_Second = 2330,
            Enable_UART_FF_PWR_With_Regulated_Voltage_Without_Softstart_For_1_Second=2331,
            Enable_UART_FF_With_Regulated_Voltage_With_Softstart_For_1_Second = 2332,

            /// <summary>
            /// The 2400 block repeats the 2300 block's layout, three higher in each numbered
            /// output: CTRL_PWR_3 at 2400 mirrors CTRL_PWR_1 at 2300 and ANALOG_4 at 2402 mirrors
            /// ANALOG_1 at 2302.
            /// </summary>
            Enable_CTRL_PWR_3_For_1_Second = 2400,
            Enable_CTRL_PWR_4_For_1_Second = 2401,
            Enable_ANALOG_4_PWR_For_1_Second = 2402,
            Enable_ANALOG_5_PWR_For_1_Second = 2403,
            Enable_ANALOG_6_PWR_For_1_Second = 2404,
            Enable_UART_A_PWR_Without_Softstart_For_1_Second = 2410,
            Enable_UART_A_PWR_With_Softstart_For_1_Second = 2411,
            Enable_UART_B_PWR_Without_Softstart_For_1_Second = 2420,
            Enable_UART_B_PWR_With_Softstart_For_1_Second = 2421,
            Enable_UART_C_PWR_Without_Softstart_For_1_Second = 2430,
            Enable_UART_C_PWR_With_Softstart_For_1_Second = 2431,
            Enable_UART_D_PWR_Without_Softstart_For_1_Second = 2440,
            Enable_UART_D_PWR_With_Softstart_For_1_Second = 2441,

            Toggle_USB = 2500,
            /// <summary>
            /// Toggle_Display holds the highest value in the enum, 2600.
            /// </summary>
            Toggle_Display = 2600
        }
    }
}
