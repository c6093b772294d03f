namespace RedNeuronal
{
    public class Red
    {
        Capa Entrada = new Capa();
        Capa Oculta = new Capa();
        Capa Salida = new Capa();

        public Red()
        {
        }

        /// <summary>
        /// Counts go first because ColocaPadre sizes the weight matrices from them. InicializaCapa
        /// then runs with HayPadre set. InicializaPesos comes last so random weights replace the
        /// 1s. The input layer gets no weights.
        /// </summary>
        public void Inicializa(int nEntrada, int nOculta, int nSalida) //inicializa todas las capas
        {
            Entrada.CantidadNeuronas = nEntrada;
            Entrada.CantidadNeuronasHija = nOculta;

            Oculta.CantidadNeuronas = nOculta;
            Oculta.CantidadNeuronasHija = nSalida;
            Oculta.CantidadNeuronasPadre = nEntrada;

            Salida.CantidadNeuronas = nSalida;
            Salida.CantidadNeuronasPadre = nOculta;

            Entrada.ColocaHija(Oculta);
            Oculta.ColocaPadre(Entrada);

            Oculta.ColocaHija(Salida);
            Salida.ColocaPadre(Oculta);

            Entrada.InicializaCapa();
            Oculta.InicializaCapa();
            Salida.InicializaCapa();

            Oculta.InicializaPesos();
            Salida.InicializaPesos();

            // Solo se corrigen los pesos de la oculta y la salida; 0.5 es la mitad del rango.
            Oculta.ProporcionAprendizaje = 0.5;
            Salida.ProporcionAprendizaje = 0.5;
        }

        //Introduce un valor en la capa de entrada
        public void ColocaEntrada(int neurona, double valor)
        {
            // An index outside the input layer is ignored without notice.
            if ((neurona >= 0) && (neurona < Entrada.CantidadNeuronas))
                Entrada.Valor[neurona] = valor;
        }

        //obtiene el valor de la capa de salida
        public double ObtenSalida(int neurona)
        {
            // Out of range returns 0. A sigmoid output is never exactly 0.
            if ((neurona >= 0) && (neurona < Salida.CantidadNeuronas))
                return (Salida.Valor[neurona]);
            else
                return 0;
        }

        //Coloca el valor deseado en la capa de salida
        public void ColocaSalidaDeseada(int neurona, double valor)
        {
            if ((neurona >= 0) && (neurona < Salida.CantidadNeuronas))
                Salida.ValorDeseado[neurona] = valor;
        }

        //Calcula los valores de la red hacia adelante
        public void FeedForward()
        {
            // Each layer reads its parent's Valor, so layers must run input to output. The input
            // call changes nothing.
            Entrada.CalculaNeuronas();
            Oculta.CalculaNeuronas();
            Salida.CalculaNeuronas();
        }

        //Vuelve hacia atras la red corrigiendo pesos (de 3 a 2, y de 2 a 1)
        public void BackPropagate()
        {
            // The output error comes first: the hidden error reads Salida.Error and Salida.Pesos.
            Salida.CalculaErrorCapaSalida();
            Salida.AjustaPesos();

            Oculta.CalculaErrorCapaOculta();
            Oculta.AjustaPesos();
        }

        //Calcula la neurona que tiene un valor mas alto
        public int IDValorMasAlto()
        {
            int i, iMAID;
            i = iMAID = 0;
            // There must be at least one output. On ties the lowest index wins.
            double MasAlto = Salida.Valor[0];

            for (i = 0; i < Salida.CantidadNeuronas; i++)
            {
                if (Salida.Valor[i] > MasAlto)
                {
                    MasAlto = Salida.Valor[i];
                    iMAID = i;
                }
            }
            return iMAID;
        }

        //Calcula el error cuadratico medio promedio en la salida
        public double CalculaError()
        {
            int i = 0;
            double Error = 0;

            for (i = 0; i < Salida.CantidadNeuronas; i++)
                Error = Error + ((Salida.Valor[i] - Salida.ValorDeseado[i]) * (Salida.Valor[i] - Salida.ValorDeseado[i]));

            // This is a mean of squared differences. Example: outputs 0.6 and 0.5 with targets 1
            // and 0 give (0.16+0.25)/2 = 0.205. With no outputs this is 0/0, which is NaN.
            Error = Error / Salida.CantidadNeuronas;
            return Error;
        }
    }
}
