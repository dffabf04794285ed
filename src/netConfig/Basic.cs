/*
 * Probes COM1 through COM98 by opening each name with one SerialPort, and lists every port that
 * opens or fails only with access-denied or invalid-operation errors in the combo box. It selects
 * the first entry when any port was found and returns how many were added.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;

namespace netConfig
{
    public class basic
    {
       
        public static int checkComPorts(ComboBox combox)
        {
            SerialPort sp;
            uint n;
            int num = 0;
            String name;

            bool isExist;
            sp = new SerialPort();
    
            for (n = 1; n < 99; ++n)
            {
                 name = string.Format("COM{0}", n);
                isExist = true;
                try
                {
                    sp.PortName = name;

                    if (sp.IsOpen == true)
                        sp.Close();
                    sp.Open();

                }

                catch (UnauthorizedAccessException)
                {
                    // Access denied means the port is present but held by another program, so it
                    // is still listed.
                    isExist = true;
                }

                catch (System.InvalidOperationException)
                {
                    isExist = true;
                }
                catch
                {
                    isExist = false;
                }
                finally
                {
                    // Runs for every name, so each port that was found is closed again before the
                    // next is tried.
                    if (isExist)
                    {
                        combox.Items.Add(name);
                        sp.Close();
                        ++num;
                    }
                }
            }

            if (num > 0)
            {
                combox.SelectedIndex = 0;

            }
            return num;
        }
    }
}
