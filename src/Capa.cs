using System;

namespace RedNeuronal
{
    /// <summary>
    /// Layer with its own values, errors and the weights from its parent. Pesos[i, j] links neuron
    /// i of this layer to neuron j of the parent layer.
    /// </summary>
    public class Capa
    {
        int NNeuronas;          //Numero de neuronas de esta capa
        int NNeuronasH;         //Numero de neuronas de la capa hija
        int NNeuronasP;         //Numero de neuronas de la capa padre
        public double[,] Pesos;    //Matriz de pesos entre esta capa y la padre
        double[,] CambioPesos;  //Acumulador de la modificacion de pesos entre las neuronas
        public double[] Valor;	//Vector con el valor de la capa
        public double[] ValorDeseado;   //Vector con los valores deseados para esta capa
        public double[] Error;  //Vector con el error en cada unidad
        double[] Bias;        //El bias de cada unidad de esta capa
        double[] PesoBias;    //El peso con el que acumulamos el bias
        double LearningRate;    //Proporcion de aprendizaje (de 0 a 1)
        Capa Padre;     //Puntero a la capa madre
        Capa Hija;      //Puntero a la capa hija
        bool HayPadre;  //true si hay capa padre (todas menos la de entrada)
        bool HayHija;   //true si hay capa hija (todas menos la de salida)
        static Random Aleatorio = new Random(); //Un solo generador para todas las capas, asi no comparten semilla

        public Capa()  //Constructor: No hay capa hija ni padre, no hay neuronas (se crean al llamar InicializaCapa)
        {
            NNeuronas = 0;
            NNeuronasH = 0;
            NNeuronasP = 0;
            HayPadre = false;
            HayHija = false;
        }

        //Indica cuantas neuronas hay en esta capa
        public int CantidadNeuronas
        {
            get { return NNeuronas; }
            set { NNeuronas = value; }
        }

        //Indica cuantas neuronas hay en la capa hija
        public int CantidadNeuronasHija
        {
            get { return NNeuronasH; }
            set { NNeuronasH = value; }
        }

        //Indica cuantas neuronas hay en la capa padre
        public int CantidadNeuronasPadre
        {
            get { return NNeuronasP; }
            set { NNeuronasP = value; }
        }

        //coloca la proporcion de aprendizaje, entre 0 y 1
        public double ProporcionAprendizaje
        {
            set { LearningRate = value; }
        }

        public void InicializaCapa()  //Crea las neuronas y pone sus valores a 0
        {
            // ColocaPadre must run first, or HayPadre is false and no weights are made. The input
            // layer keeps Pesos null.
            if (HayPadre) { Pesos = new double[NNeuronas, NNeuronasP]; }
            if (HayPadre) { CambioPesos = new double[NNeuronas, NNeuronasP]; }
            Valor = new double[NNeuronas];
            ValorDeseado = new double[NNeuronas];
            Error = new double[NNeuronas];
            Bias = new double[NNeuronas];
            PesoBias = new double[NNeuronas];
            int i, j;
            i = j = 0;

            if (HayPadre)
            {
                for (i = 0; i < NNeuronas; i++)
                {
                    for (j = 0; j < NNeuronasP; j++)
                    {
                        Pesos[i, j] = 1;
                        CambioPesos[i, j] = 0;
                    }
                }
            }

            for (i = 0; i < NNeuronas; i++)
            {
                Valor[i] = 0;
                ValorDeseado[i] = 0;
                Error[i] = 0;
                // The bias input is fixed at -1, so a neuron's bias term is -PesoBias[i]. Only
                // PesoBias gets set to other values.
                Bias[i] = -1;
                PesoBias[i] = 0;
            }
        }

        //Coloca como capa padre a la capa que se le pasa, y crea una matriz de conexiones entre 
        //sus Q neuronas, y las q neuronas de esta capa capa.
        public void ColocaPadre(Capa pPadre)
        {
            Padre = pPadre;
            HayPadre = true;
            // CantidadNeuronas of both layers must be set before this call, since both matrix
            // sizes are taken now.
            NNeuronasP = Padre.CantidadNeuronas;
            Pesos = new double[NNeuronas, NNeuronasP];
            CambioPesos = new double[NNeuronas, NNeuronasP];
        }

        ///Coloca la capa pHija como capa hija
        public void ColocaHija(Capa pHija)
        {
            Hija = pHija;
            HayHija = true;
            NNeuronasH = Hija.CantidadNeuronas;
        }

        public void InicializaPesos() //Ponemos los pesos entre las neuronas de esta capa y la padre a un números aleatorios entre -1, y 1
        {
            int i, j;
            i = j = 0;

            // A difference of two values in [0, 1) lies in (-1, 1); for example 0.7 - 0.2 = 0.5.
            // This overwrites the 1s set by InicializaCapa.
            for (i = 0; i < NNeuronas; i++)
            {
                for (j = 0; j < NNeuronasP; j++)
                    Pesos[i, j] = Aleatorio.NextDouble() - Aleatorio.NextDouble();
            }

            for (i = 0; i < NNeuronas; i++)
                PesoBias[i] = Aleatorio.NextDouble() - Aleatorio.NextDouble();
        }

        public void CalculaNeuronas() //Calcula los valores de las neuronas de esta capa a partir del valor de las neuronas de la capa anterior (padre)
        {
            int i, j;
            i = j = 0;

            // The input layer has no parent, so its Valor stays as the caller set it.
            if (HayPadre)
            {
                for (i = 0; i < NNeuronas; i++)
                {
                    double x = 0;
                    for (j = 0; j < NNeuronasP; j++) x = (x + (Padre.Valor[j] * Pesos[i, j]));
                    // Example: one parent value 0.5 with weight 1 and PesoBias 0.2 gives x = 0.5 -
                    // 0.2 = 0.3, then Valor = 1/(1+e^-0.3), about 0.574.
                    x = x + (Bias[i] * PesoBias[i]);
                    // The sigmoid keeps every Valor strictly between 0 and 1.
                    Valor[i] = 1 / (1 + Math.Exp(-x));
                }
            }
        }

        public void CalculaErrorCapaSalida() //Calcula el error de las neuronas de esta capa de salida
        {
            int i = 0;

            for (i = 0; i < NNeuronas; i++)
                Error[i] = (ValorDeseado[i] - Valor[i]) * Valor[i] * (1 - Valor[i]);
        }

        public void CalculaErrorCapaEntrada() //Calcula el error de las neuronas de esta capa de entrada
        {
            int i = 0;

            // The input layer has no incoming weights, so it carries no error term.
            for (i = 0; i < NNeuronas; i++)
                Error[i] = 0;
        }

        /// <summary>
        /// The child's Error must already be computed for this pass. Hija.Pesos[j, i] is the weight
        /// from this neuron i to child neuron j.
        /// </summary>
        public void CalculaErrorCapaOculta() //Calcula el error de las neuronas de esta capa intermedia; Tiene que haber una capa hija
        {
            int i, j;
            i = j = 0;

            for (i = 0; i < NNeuronas; i++)
            {
                double sum = 0;
                for (j = 0; j < Hija.NNeuronas; j++)
                    sum = sum + (Hija.Error[j] * Hija.Pesos[j, i]);
                // The error passed back is scaled by this neuron's own sigmoid slope.
                Error[i] = sum * Valor[i] * (1 - Valor[i]);
            }
        }

        public void AjustaPesos() //Corrige los pesos entre esta capa y la padre segun el error de cada neurona; Tiene que haber una capa padre
        {
            int i, j;
            i = j = 0;

            for (i = 0; i < NNeuronas; i++)
            {
                for (j = 0; j < NNeuronasP; j++)
                {
                    CambioPesos[i, j] = LearningRate * Error[i] * Padre.Valor[j];
                    Pesos[i, j] = Pesos[i, j] + CambioPesos[i, j];
                }
                // La entrada del bias es Bias[i], asi que su peso se corrige igual.
                PesoBias[i] = PesoBias[i] + (LearningRate * Error[i] * Bias[i]);
            }
        }
    }
}
