/*
 * Tests the Form1 window and the Red network with xUnit. The window test starts the real message
 * loop through reflection and acts inside it from a one-shot Application.Idle handler. The network
 * tests build small nets, set inputs and targets, and check outputs, error and training.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace RedNeuronal
{
    public class RedTests
    {
        [Fact]
        public void MainAbreLaVentanaYSalirLaCierra()
        {
            Form1 ventana = null;
            bool cerrada = false;
            EventHandler salir = null;
            // The handler removes itself first so that it runs only once. That run happens at the
            // first idle moment after Main has shown the window and entered its loop.
            salir = (s, e) =>
            {
                Application.Idle -= salir;
                ventana = (Form1)Application.OpenForms[0];
                // Clicks the first item of the first menu, which the test expects to close and
                // dispose the window.
                ventana.Menu.MenuItems[0].MenuItems[0].PerformClick();
                cerrada = ventana.IsDisposed;
                if (!cerrada) Application.ExitThread(); // sin esto la prueba no terminaria
            };
            Application.Idle += salir;
            // Main is private and static, so it is found through reflection. Invoke returns only
            // when the message loop ends.
            typeof(Form1).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

            Assert.True(cerrada);
            Assert.Equal("Archivo", ventana.Menu.MenuItems[0].Text);
            Assert.Equal("Aplicacion", ventana.Menu.MenuItems[1].Text);
            // Load armo una red 4-3-3 y la calculo: la salida 2 ya no es 0 y no hay salida 3.
            Red cerebro = (Red)typeof(Form1).GetField("cerebro", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ventana);
            Assert.InRange(cerebro.ObtenSalida(2), 1e-9, 1 - 1e-9);
            Assert.Equal(0, cerebro.ObtenSalida(3));
        }

        [Fact]
        public void FeedForwardDaSalidasEntreCeroYUnoYElMasAlto()
        {
            Red red = new Red();
            red.Inicializa(2, 3, 4);
            Assert.Equal(0, red.IDValorMasAlto()); // empate en 0: gana el indice menor
            red.ColocaEntrada(0, 1);
            red.ColocaEntrada(1, -1);
            red.FeedForward();

            int mayor = 0;
            for (int i = 0; i < 4; i++)
            {
                Assert.InRange(red.ObtenSalida(i), 1e-9, 1 - 1e-9);
                // Strict greater-than keeps the lower index on ties, the same rule IDValorMasAlto
                // follows.
                if (red.ObtenSalida(i) > red.ObtenSalida(mayor)) mayor = i;
            }
            Assert.Equal(mayor, red.IDValorMasAlto());
        }

        [Fact]
        public void CalculaErrorEsLaMediaDeLosCuadrados()
        {
            Red red = new Red();
            red.Inicializa(2, 2, 2);
            red.ColocaEntrada(0, .5);
            // Output 1 gets no target, so the expected value below treats its target as 0.
            red.ColocaSalidaDeseada(0, 1);
            red.FeedForward();

            double a = red.ObtenSalida(0) - 1, b = red.ObtenSalida(1);
            // The mean is taken over both outputs and compared to 12 decimal places.
            Assert.Equal((a * a + b * b) / 2, red.CalculaError(), 12);
        }

        [Fact]
        public void BackPropagateBajaElError()
        {
            Red red = new Red();
            red.Inicializa(2, 3, 2);
            red.ColocaEntrada(0, 1);
            red.ColocaSalidaDeseada(0, 1);
            red.FeedForward();
            double antes = red.CalculaError();

            for (int i = 0; i < 200; i++)
            {
                red.BackPropagate();
                // Recomputing after each step lets CalculaError see the outputs of the updated
                // weights.
                red.FeedForward();
            }
            Assert.True(red.CalculaError() < antes / 2);
        }

        [Fact]
        public void IndiceFueraDeLaCapaSeIgnoraOLeeCero()
        {
            Red red = new Red();
            red.Inicializa(2, 2, 2);
            red.FeedForward();
            double antes = red.ObtenSalida(0);

            // Index 2 is one past these two-neuron layers and -1 is below them, so neither write
            // may change the output.
            red.ColocaEntrada(2, 100);
            red.ColocaEntrada(-1, 100);
            red.ColocaSalidaDeseada(2, 100);
            red.FeedForward();

            Assert.Equal(antes, red.ObtenSalida(0));
            Assert.Equal(0, red.ObtenSalida(2));
            Assert.Equal(0, red.ObtenSalida(-1));
        }
    }
}
