/*
 * A window whose load handler builds a network with 4 input, 3 hidden and 3 output neurons, sets
 * input 0 and desired output 0, then runs one forward pass, one backpropagation step and the mean
 * squared output error; the Salir menu item closes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RedNeuronal
{
	public class Form1 : Form
	{
		Red cerebro = new Red();
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem mnuSalir;
		private MenuItem menuItem2;
		private MenuItem mnuInicio;
		private MenuItem mnuFin;
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuSalir = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuInicio = new System.Windows.Forms.MenuItem();
			this.mnuFin = new System.Windows.Forms.MenuItem();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem2});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuSalir});
			this.menuItem1.Text = "Archivo";
			// 
			// mnuSalir
			// 
			this.mnuSalir.Index = 0;
			this.mnuSalir.Text = "Salir";
			this.mnuSalir.Click += new System.EventHandler(this.mnuSalir_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuInicio,
																					  this.mnuFin});
			this.menuItem2.Text = "Aplicacion";
			// 
			// mnuInicio
			// 
			this.mnuInicio.Index = 0;
			this.mnuInicio.Text = "Inicio";
			// 
			// mnuFin
			// 
			this.mnuFin.Index = 1;
			this.mnuFin.Text = "Fin";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 271);
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "Form1";
			this.Load += new System.EventHandler(this.Form1_Load);

		}

		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private void mnuSalir_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			cerebro.Inicializa(4, 3, 3);
			cerebro.ColocaEntrada(0, .5);
			// Read before FeedForward, so x is still the 0 that InicializaCapa stored in the
			// output layer.
			double x = cerebro.ObtenSalida(2);
			cerebro.ColocaSalidaDeseada(0, 1.5);
			cerebro.FeedForward();
			cerebro.BackPropagate();
			cerebro.CalculaError();
			x = x + 1;
		}
	}
}
