/*
 * Generates a grayscale heightmap by summing octaves of lattice noise, shows it, and can save it
 * to a file. Redraw reads every option from the window's radio buttons and sliders. It refills the
 * shared heightmap array with a 0.5 base plus, for each octave, a four-corner blend of proximity
 * and fade values. It then calls SetPicture, which maps heights to gray levels through the
 * contrast and luminance sliders. The heightmap is allocated once for the largest picture, with
 * size marking how much of it is in use, and the contrast, auto-contrast and save handlers reuse
 * it without regenerating.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics;
using System.Drawing;

namespace GenericLatticeNoiseAlgorithm
{
    /// <summary>
    /// Lógica de interacción para MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        // Height Map
        float[][] heightmap;
        // Splat Map
        float[][][] splatmap;

        private Bitmap picture;
        /// <summary>
        /// Side length in pixels of the current picture; Redraw sets it from the size buttons, and
        /// every loop over heightmap and picture uses it as the bound.
        /// </summary>
        private int size;
        /// <summary>
        /// Largest selectable size; the arrays are allocated for it so changing the picture size
        /// never reallocates them.
        /// </summary>
        private int maxSize;

        /// <summary>
        /// Called with a pixel's distance from one cell corner as fractions of the cell side, from
        /// 0 to 1 per axis; the result weights that corner's proximity value.
        /// </summary>
        public delegate float FadeFunction(float x, float y);
        private FadeFunction Fade;

        /// <summary>
        /// Called with the pixel's offset from one cell corner, the cell side lambda, and that
        /// corner's picture coordinates as xHash and yHash.
        /// </summary>
        public delegate float ProximityFunction(float x, float y, float lambda, float xHash, float yHash);
        private ProximityFunction Proximity;

        public MainWindow()
        {
            InitializeComponent();

            // Starting value only; Redraw replaces it from the size buttons.
            size = 1024;

            maxSize = 4096;
            // One more than maxSize per side because Redraw resets an extra row and column at
            // index size.
            heightmap = Auxiliary.JaggedArray<float[][]>(maxSize + 1, maxSize + 1);
            splatmap = Auxiliary.JaggedArray<float[][][]>(maxSize, maxSize, 4);
            picture = new Bitmap(size, size);
            Picture_image.Source = Auxiliary.loadBitmap(picture);

            // Pseudo random generator initialization
            PseudoRandom.Initiate(100);

            // The first picture uses the fixed seed given above; RandomizeSeed_button_Click
            // reseeds later.
            Redraw();
        }

        private void Refresh_button_Click(object sender, RoutedEventArgs e)
        {
            // Regenerates with the current seed and options.
            Redraw();
        }

        private void Redraw()
        {


            // To Measure Time
            Stopwatch cronometro = new Stopwatch();
            // Timing covers generation only; the stopwatch stops before SetPicture converts
            // heights to pixels.
            cronometro.Start();

            size = PictureSize();
            int octaves = Octaves();

            // Gets initial step length and resets content
            int initialStep = InitialStep();
            
            FadeFunction fade = FadeF();
            ProximityFunction proximity = ProximityF();

            // To determine which type of Pseudo-random number generator will be used
            PseudoRandom.SetCSharpRandomClasUsed(IsCSRandomUsed());
            // Scale is 1024 divided by size, e.g. 2 for 512 px and 0.25 for 4096 px.
            PseudoRandom.SetScale((float)1024/size);

            // Resets the used area, including the extra row and column, to mid-gray so octaves add
            // onto a fixed base rather than onto the previous picture.
            for (int i = 0; i < size + 1; i++)
            {
                for (int j = 0; j < size + 1; j++)
                { heightmap[i][j] = 0.5f; }
            }

            // Octaves loop: Each iteration is a smaller picked. Smaller octaves are smaller detail levels
            int offset = 0;
            // Each octave halves the cell side, e.g. size 1024 with step size/4 and four octaves
            // gives lambda 256, 128, 64, 32.
            for (int oct = 0; oct < octaves; oct++)
            {
                // Size of Lattice
                int lambda = initialStep / (int)System.Math.Pow(2, oct);
                // Type of grid initial hashing grid
                if (rb_G01.IsChecked == true) { offset = 0; }
                // Negative offsets start the lattice left of and above the picture; the bounds
                // check below drops pixels outside it. With no grid button checked, offset keeps
                // its earlier value, 0 on the first octave.
                if (rb_G02.IsChecked == true) { offset = -lambda / 2; }
                if (rb_G03.IsChecked == true) { offset = -lambda / 4; }

                float lambdaF = lambda;
                // Persistence is scale raised to (1 - slider), e.g. lambda 256 at size 1024 gives
                // scale 0.25, so 0.25 at slider 0 and 0.5 at slider 0.5, while slider 1 weights
                // every octave 1.
                float scale = lambdaF / size;
                // The lower the octave the bigger the persistence value
                float persistence = (float)System.Math.Pow(scale, 1 - Persistence_slider.Value);

                // Integer division drives lambda to 0, e.g. size 512 with step size/64 gives 8, 4,
                // 2, 1, 0. A zero step would never advance x0 and y0, so such octaves are skipped.
                if (lambda >= 1)
                {
                    // Initial hashing
                    for (int x0 = offset; x0 < size + 1; x0 += lambda)
                    {
                        // Size of a hashed point
                        int xlength;
                        if (x0 == size - lambda) { xlength = lambda + 1; }
                        else { xlength = lambda; }

                        for (int y0 = offset; y0 < size + 1; y0 += lambda)
                        {
                            // Size of a hashed point
                            int ylength;
                            if (y0 == size - lambda) { ylength = lambda + 1; }
                            else { ylength = lambda; }

                            // Float counters make the divisions by lambdaF below fractional.
                            for (float i = 0; i < xlength; i++)
                            {
                                for (float j = 0; j < ylength; j++)
                                {
                                    // Only picks the pixels inside the picture
                                    if (x0 + i <= size - 1 && x0 + i >= 0 && y0 + j <= size - 1 && y0 + j >= 0)
                                    {
                                        // Blends the cell's four corners: each proximity gets the
                                        // pixel's offset from that corner, and each fade gets the
                                        // normalized distance from it. E.g. lambda 256, i 64, j 0
                                        // weights corner (x0, y0) by fade(0.25, 0) and corner (x0
                                        // + lambda, y0) by fade(0.75, 0).
                                        float nv = proximity(i, j, lambdaF, x0, y0) * fade(i / lambdaF, j / lambdaF) +
                                            proximity(i - lambdaF, j, lambdaF, x0 + lambda, y0) * fade(1f - i / lambdaF, j / lambdaF) +
                                            proximity(i, j - lambdaF, lambdaF, x0, y0 + lambda) * fade(i / lambdaF, 1f - j / lambdaF) +
                                            proximity(i - lambdaF, j - lambdaF, lambdaF, x0 + lambda, y0 + lambda) * fade(1f - i / lambdaF, 1f - j / lambdaF);
                                        // Then sum the noise 
                                        heightmap[x0 + (int)i][y0 + (int)j] += nv * persistence;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            cronometro.Stop();
            SetPicture();

            Time_label.Content = string.Format("Generation Time [ms]: {0}", cronometro.ElapsedMilliseconds);
        }
        // Randomizes seed according to time
        private void RandomizeSeed_button_Click(object sender, RoutedEventArgs e)
        {
            // Millisecond ranges over 0 to 999, so this reseeding offers only a thousand seeds.
            PseudoRandom.Initiate(DateTime.Now.Millisecond);
            Redraw();
        }

        // Saves the generated picture
        private void Save_button_Click(object sender, RoutedEventArgs e)
        {
            // Plain export saves the displayed bitmap itself; the transparent types build a
            // separate copy from the heightmap.
            Bitmap exportPicture = picture;
            if (ExportType() == 1 || ExportType() == 2) 
            { 
                exportPicture = CreatePictureTransparent(ExportType()); 
            }

            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            sfd.Filter = "PNG files (*.png)|*.png|All files (*.*)|*.*";
            sfd.InitialDirectory = @"c:\";
            sfd.FilterIndex = 1;
            sfd.ShowDialog();

            // The dialog's result is ignored; cancelling leaves FileName empty, so nothing is
            // saved.
            if (sfd.FileName != "")
            {
                exportPicture.Save(sfd.FileName);
            }
            // A transparent export is made for this save alone; the displayed picture is kept
            if (exportPicture != picture) { exportPicture.Dispose(); }
        }

        /// <summary>
        /// Repaints from the existing heightmap, applying slider changes without regenerating
        /// noise.
        /// </summary>
        private void SetContrast_button_Click(object sender, RoutedEventArgs e)
        {
            SetPicture();
        }

        private void AutoContrast_button_Click(object sender, RoutedEventArgs e)
        {
            // Calculates range in heightmap
            float max = heightmap[0][0];
            // Scans only the visible size by size area, not the extra row and column.
            float min = heightmap[0][0];

            for (int i = 0; i < size; i++)
            { for (int j = 0; j < size; j++)
                { if (heightmap[i][j] > max) { max = heightmap[i][j]; }
                  if (heightmap[i][j] < min) { min = heightmap[i][j]; }
                }
            }
                 
            float range = max - min;
            // A flat map has range 0; skipping it avoids dividing by zero and taking the log of
            // infinity.
            if (range > 0)
            {
                // Calculates parameters for total adjustment
                float newContrast = 1f / range;
                // These values would map min to 0 and max to 1. The slider below gets log2 of 80
                // percent of the contrast, leaving a margin. E.g. min 0.2, max 0.8 gives contrast
                // 1.667 and luminance 0.5, and SetPicture then shows 0.2 as gray 25 and 0.8 as
                // 229.
                float newLuminance = -(min - 0.5f) * newContrast;

                // Sets slide according to the adjustment
                Contrast_slider.Value = System.Math.Log(newContrast * 0.8f) / System.Math.Log(2);
                // Inverts SetPicture's 0.5 + slider * 0.1. A WPF Slider coerces Value into its
                // Minimum to Maximum range, so extreme results may be only partly applied.
                Luminance_slider.Value = (newLuminance - 0.5f) / 0.1f;

                SetPicture();
            }
        }

        // Sets picture and changes contrast according to parameters
        private void SetPicture()
        {
            // A new size needs a new bitmap; the old one cannot be resized.
            if (picture.Size.Width != size)
            {
                picture = new Bitmap(size, size);
                Picture_image.Source = Auxiliary.loadBitmap(picture);
            }

            // Gray level is ((height - 0.5) * 2^contrast + 0.5 + 0.1 * luminance) * 255. With both
            // sliders at 0, height 0.5 gives 127 and 0.7 gives 178 after truncation.
            float newContrast = 1f * (float)System.Math.Pow(2, Contrast_slider.Value);
            float newLuminance = 0.5f + (float)Luminance_slider.Value * 0.1f;

            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    int nv = (int)(((heightmap[i][j] - 0.5f) * newContrast + newLuminance) * 255f);
                    // Heights beyond the mapped range saturate at black or white instead of
                    // wrapping.
                    if (nv < 0) { nv = 0; }
                    if (nv > 255) { nv = 255; }
                    // The first heightmap index is x, so it is passed as the pixel column.
                    picture.SetPixel(i, j, System.Drawing.Color.FromArgb(nv, nv, nv));
                }
            }
            Picture_image.Source = Auxiliary.loadBitmap(picture);
        }

        /// <summary>
        /// Uses the same gray mapping as SetPicture but writes it into alpha. Type 1 gives black
        /// that is opaque where dark and clear where bright; type 2 gives white that is opaque
        /// where bright.
        /// </summary>
        private Bitmap CreatePictureTransparent(int typePic)
        {
            Bitmap transPicture = new Bitmap(size, size);
            float newContrast = 1f * (float)System.Math.Pow(2, Contrast_slider.Value);
            float newLuminance = 0.5f + (float)Luminance_slider.Value * 0.1f;

            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    int nv = (int)(((heightmap[i][j] - 0.5f) * newContrast + newLuminance) * 255f);
                    if (nv < 0) { nv = 0; }
                    if (nv > 255) { nv = 255; }

                    if (typePic == 1)
                    { transPicture.SetPixel(i, j, System.Drawing.Color.FromArgb(255 - nv, 0, 0, 0)); }
                    if (typePic == 2)
                    { transPicture.SetPixel(i, j, System.Drawing.Color.FromArgb(nv, 255, 255, 255)); }

                }
            }
            return transPicture;
        }
        
        // Get params from GUI


        // Gets number of octaves
        private int Octaves()
        {
            // Buttons map to a non-linear series; the last five give 6, 7, 8, 10 and 12, then 15
            // octaves.
            if (rb_B01.IsChecked == true) { return 1; }
            if (rb_B02.IsChecked == true) { return 2; }
            if (rb_B03.IsChecked == true) { return 3; }
            if (rb_B04.IsChecked == true) { return 4; }
            if (rb_B05.IsChecked == true) { return 5; }
            if (rb_B05b.IsChecked == true) { return 6; }
            if (rb_B06.IsChecked == true) { return 7; }
            if (rb_B06b.IsChecked == true) { return 8; }
            if (rb_B07.IsChecked == true) { return 10; }
            if (rb_B08.IsChecked == true) { return 12; }
            if (rb_B09.IsChecked == true) { return 15; }

            return 1;
        }

        // Get initial step length and resets content
        private int InitialStep()
        {
            // The first lattice step is size divided by 1 to 64, so it follows the picture size.
            if (rb_A01.IsChecked == true) { return size; }
            if (rb_A02.IsChecked == true) { return size / 2; }
            if (rb_A03.IsChecked == true) { return size / 4; }
            if (rb_A04.IsChecked == true) { return size / 8; }
            if (rb_A05.IsChecked == true) { return size / 16; }
            if (rb_A06.IsChecked == true) { return size / 32; }
            if (rb_A07.IsChecked == true) { return size / 64; }

            return size;
        }

        // Get picture size
        private int PictureSize()
        {
            // Every choice stays within maxSize, which the heightmap was allocated for.
            if (rb_512px.IsChecked == true) { return 512; }
            if (rb_1024px.IsChecked == true) { return 1024; }
            if (rb_2048px.IsChecked == true) { return 2048; }
            if (rb_4096px.IsChecked == true) { return 4096; }

            return 1024;
        }

        /// <summary>
        /// 0 is the opaque grayscale picture; 1 and 2 select the transparent variants built by
        /// CreatePictureTransparent.
        /// </summary>
        private int ExportType()
        {
            if (rb_BW.IsChecked == true) { return 0; }
            if (rb_BT.IsChecked == true) { return 1; }
            if (rb_WT.IsChecked == true) { return 2; }

            return 0;
        }

        // Gets fade function out of GUI choice
        private FadeFunction FadeF()
        {
            if (rb_C01.IsChecked == true) { return FadeFunctions.Hermite; }
            if (rb_C02.IsChecked == true) { return FadeFunctions.HermiteQuintic; }
            if (rb_C03.IsChecked == true) { return FadeFunctions.Sigmoid; }
            if (rb_C04.IsChecked == true) { return FadeFunctions.ExtremeSigmoid; }
            if (rb_C05.IsChecked == true) { return FadeFunctions.HermiteSigmoid; }
            if (rb_C06.IsChecked == true) { return FadeFunctions.Linear; }
            if (rb_C07.IsChecked == true) { return FadeFunctions.HermiteDisplaced; }
            if (rb_C08.IsChecked == true) { return FadeFunctions.Pyramid; }

            // Falls back to Hermite when no fade button is checked.
            return FadeFunctions.Hermite;
        }

        ////// Proximity Functions

        // Gets proximity function out of GUI choice
        private ProximityFunction ProximityF()
        {
            if (rb_D01.IsChecked == true) { return ProximityFunctions.Gradient; }
            if (rb_D02.IsChecked == true) { return ProximityFunctions.Hill; }
            if (rb_D02b.IsChecked == true) { return ProximityFunctions.HillAndSlope; }
            if (rb_D03.IsChecked == true) { return ProximityFunctions.Curvature; }
            if (rb_D04.IsChecked == true) { return ProximityFunctions.GradientRigged; }
            if (rb_D04b.IsChecked == true) { return ProximityFunctions.GradientSemiRigged; }
            if (rb_D04c.IsChecked == true) { return ProximityFunctions.GradientBillowed; }
            if (rb_D05.IsChecked == true) { return ProximityFunctions.CurvatureRigged;  }
            if (rb_D06.IsChecked == true) { return ProximityFunctions.CurvatureSemiRigged; }
            if (rb_D06b.IsChecked == true) { return ProximityFunctions.CurvatureBillowed; }
            if (rb_D07.IsChecked == true) { return ProximityFunctions.CurvatureSemiRiggedDisplaced; }
            if (rb_D08.IsChecked == true) { return ProximityFunctions.DoublePlain; }
            if (rb_D09.IsChecked == true) { return ProximityFunctions.VerticalEdge; }
            if (rb_D09b.IsChecked == true) { return ProximityFunctions.VerticalEdgeDisplaced; }
            if (rb_D10.IsChecked == true) { return ProximityFunctions.VerticalEdgeInverse; }
            if (rb_D10b.IsChecked == true) { return ProximityFunctions.VerticalEdgeInverseDisplaced; }
            if (rb_D11.IsChecked == true) { return ProximityFunctions.TriangularEdgeOne; }
            if (rb_D11b.IsChecked == true) { return ProximityFunctions.TriangularEdgeTwo; }
            if (rb_D12.IsChecked == true) { return ProximityFunctions.MonkeySaddle; }
            if (rb_D13.IsChecked == true) { return ProximityFunctions.Hiperbolic; }
            if (rb_D14.IsChecked == true) { return ProximityFunctions.HiperbolicPlains; }
            if (rb_D15.IsChecked == true) { return ProximityFunctions.HiperbolicPlainsDisplaced; }
            if (rb_D16.IsChecked == true) { return ProximityFunctions.Parabolic; }
            if (rb_D16b.IsChecked == true) { return ProximityFunctions.DiplacedParabole; }
            if (rb_D17.IsChecked == true) { return ProximityFunctions.ParabolicInverse; }
            if (rb_D18.IsChecked == true) { return ProximityFunctions.ParabolicComposed; }
            if (rb_D19.IsChecked == true) { return ProximityFunctions.ParabolicComposedII; }

            // Falls back to Gradient when no proximity button is checked.
            return ProximityFunctions.Gradient;
        }

        private bool IsCSRandomUsed()
        {
            if (rb_E01.IsChecked == true) { return true; }
            if (rb_E02.IsChecked == true) { return false; }

            // With neither generator button checked, the C# Random class is selected.
            return true;
        }
    }
}
