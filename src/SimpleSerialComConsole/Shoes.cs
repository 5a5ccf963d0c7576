/*
 * Polls a serial port, COM4 at 9600 baud by default, for lines holding an integer and maps each
 * one to ShoeState sensor flags. It uses one lazily created shared instance. Unlike the toaster, a
 * timeout or an unparsable line yields a fresh default ShoeState rather than the last reading.
 * setComPort reopens on another port with 5 ms timeouts, and CloseThePort releases the port.
 */
using System.IO.Ports;
using System;

namespace SimpleSerialComConsole
{
    /// <summary>
    /// This is a singleton interface object to read the Shoes.
    /// </summary>
    public class Shoes
    {
        private ShoeState _prevShoeState;
            

        private SerialPort _port;
        private static Shoes instance;

        /// <summary>
        /// internal constructor for Singleton
        /// </summary>
        private Shoes()
        {
            // The port opens during first access to Instance, so that access throws if COM4 cannot
            // be opened.
            _port = new SerialPort("COM4", 9600);
            _port.ReadTimeout = 1;
            _port.WriteTimeout = 1;
            _prevShoeState = new ShoeState();
            _port.Open();
        }

        /// <summary>
        /// Singleton instance
        /// </summary>
        public static Shoes Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Shoes();
                }
                return instance;
            }
        }

        /// <summary>
        /// This will set the comport for the singleton
        /// </summary>
        /// <param name="port">port number to set</param>
        public void setComPort(int port)
        {
            _port.Close();

            _port = new SerialPort("COM" + port.ToString(), 9600);
            // These timeouts are 5 ms, longer than the 1 ms the constructor sets.
            _port.ReadTimeout = 5;
            _port.WriteTimeout = 5;
            
            _port.Open();
        }

        /// <summary>
        /// Polls the Shoe Object to get the latest ShoeState
        /// </summary>
        /// <returns></returns>
        public ShoeState getShoe()
        {
            ShoeState t = new ShoeState();

            String s;
            try
            {
                s = _port.ReadLine();
            }
            catch (TimeoutException)
            {
                // Returns a new default state, so a poll with no complete line reads as no sensor
                // pressed.
                return new ShoeState();
            }

            short num = 0;
            // Drops everything from the first carriage return onward before parsing.
            s = (s.Split('\r'))[0];
            try
            {
                num = Convert.ToInt16(s);
            }
            catch (Exception)
            {
                return new ShoeState();
            }
            // Each bit sets one sensor independently; for example 3 (0x01 | 0x02) sets LeftToe and
            // LeftBack.
            if ((num & 0x01) > 0)
            {
                t.LeftToe = true;
            }
            if ((num & 0x02) > 0)
            {
                t.LeftBack = true;
            }
            if ((num & 0x04) > 0)
            {
                t.RightToe = true;
            }
            if ((num & 0x08) > 0)
            {
                t.RightBack = true;
            }
            return t;
        }

        /// <summary>
        /// closes the serial port for the Shoe
        /// </summary>
        public void CloseThePort()
        {
            this._port.Close();
        }
    }
}
