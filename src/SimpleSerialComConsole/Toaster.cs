/*
 * Reads lines from a serial port and turns each integer into a ToasterState with one flag per bit.
 * One shared instance is created on the first access to Instance, which opens COM3 at 9600 baud.
 * setComPort can later swap in another port. Each getToaster call reads with a 1 ms timeout. On a
 * timeout or unparsable text it returns the last good state, so a caller polling every frame keeps
 * seeing the previous controls until a new line arrives. CloseThePort releases the port.
 */
using System.IO.Ports;
using System;

namespace SimpleSerialComConsole
{
    /// <summary>
    /// This is a singleton that interfaces the Toaster.
    /// </summary>
    public class Toaster
    {
        /// <summary>
        /// Delegate to be used with EventHandlers
        /// </summary>
        /// <param name="t">ToasterState</param>
        public delegate void ToasterEvent(ToasterState t);
        /// <summary>
        /// public event for ToasterState subscribers
        /// </summary>
        public event ToasterEvent ToasterEventFired;

        /// <summary>
        /// Last decoded state, which starts as a default ToasterState. It is returned unchanged
        /// whenever a read times out or fails to parse.
        /// </summary>
        private ToasterState _prevToasterState;
            

        private SerialPort _port;
        private static Toaster instance;

        /// <summary>
        /// private constructor for the Singleton of the Toaster
        /// </summary>
        private Toaster()
        {
            _port = new SerialPort("COM3", 9600);
            // The 1 ms read timeout keeps a poll from stalling its caller: ReadLine throws
            // TimeoutException instead of waiting for a line.
            _port.ReadTimeout = 1;
            _port.WriteTimeout = 1;
            _prevToasterState = new ToasterState();
            _port.Open();
        }

        /// <summary>
        /// Singleton instance to be used to access the Toaster object
        /// </summary>
        public static Toaster Instance
        {
            get
            {
                if (instance == null)
                {
                    // The port opens here, on the first access, so an unavailable COM3 makes this
                    // first access throw.
                    instance = new Toaster();
                }
                return instance;
            }
        }

        /// <summary>
        /// sets the current comport of the Toaster
        /// </summary>
        /// <param name="port">port number to set</param>
        public void setComPort(int port)
        {
            // Closes the current port before replacing it so its handle is released; the new port
            // keeps the same 1 ms timeouts.
            _port.Close();

            _port = new SerialPort("COM" + port.ToString(), 9600);
            _port.ReadTimeout = 1;
            _port.WriteTimeout = 1;
            
            _port.Open();
        }

        /// <summary>
        /// handler for serial data received events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gotdata(object sender, SerialDataReceivedEventArgs e)
        {

        }

        /// <summary>
        /// polls the Toaster to get the latest ToasterState
        /// </summary>
        /// <returns>ToasterState</returns>
        public ToasterState getToaster()
        {
            ToasterState t = new ToasterState();

            String s;
            try
            {
                s = _port.ReadLine();
            }
            catch (TimeoutException)
            {
                return this._prevToasterState;
            }

            short num = 0;
            // Keeps only the text before the first carriage return, so "5\r" becomes "5".
            s = (s.Split('\r'))[0];
            try
            {
                // Convert.ToInt16 throws on non-numeric text or values outside -32768..32767, and
                // both cases fall back to the previous state.
                num = Convert.ToInt16(s);
            }
            catch (Exception)
            {
                return this._prevToasterState;
            }
            // Each bit sets one control independently; for example 5 (0x01 | 0x04) sets Lever and
            // Frozen and leaves the rest false.
            if ((num & 0x01) > 0)
            {
                t.Lever = true;
            }
            if ((num & 0x02) > 0)
            {
                t.Bagel = true;
            }
            if ((num & 0x04) > 0)
            {
                t.Frozen = true;
            }
            if ((num & 0x08) > 0)
            {
                t.Cancel = true;
            }
            if ((num & 0x10) > 0)
            {
                t.Left = true;
            }
            if ((num & 0x20) > 0)
            {
                t.Mid = true;
            }
            if ((num & 0x40) > 0)
            {
                t.Right = true;
            }
            // Saving the new state here lets later timeouts and parse failures repeat it.
            this._prevToasterState = t;



            return this._prevToasterState;
        }

        /// <summary>
        /// closes the serial port to the Toaster
        /// </summary>
        public void CloseThePort()
        {
            this._port.Close();
        }
    }
}
