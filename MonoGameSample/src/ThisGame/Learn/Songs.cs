/*
 * Holds three melodies as ordered lists of note names, each a letter, an optional sharp and an
 * octave digit. The static constructor builds all three on first use of the class and leaves
 * CurrentSong empty. Callers replace CurrentSong with one of the melody lists to choose what is
 * played. Blank lines inside the builders group notes into phrases and have no effect on the
 * lists.
 */
using System.Collections.Generic;

namespace MonoGameSample.ThisGame.Learn
{
    static public class Songs
    {
        /// <summary>
        /// Starts as an empty list rather than null, so readers can take Count or iterate before
        /// any song is chosen.
        /// </summary>
        static public List<string> CurrentSong;
        static public List<string> ItsyBitsySpider;
        static public List<string> Twinkle;
        static public List<string> RowYourBoat;


        static Songs()
        {
            CurrentSong = new List<string>();

            // Runs after CurrentSong is set; the melody fields stay null until this completes.
            LoadSongs();

        }

        /// <summary>
        /// Each call makes new list instances, so a reference taken earlier, such as one already
        /// stored in CurrentSong, keeps pointing at the previous list.
        /// </summary>
        static public void LoadSongs()
        {
            CreateItsyBitsy();

            CreateTwinkle();

            CreateRowYourBoat();
        }

        /// <summary>
        /// Builds 27 notes that climb from D3 to D4 and fall back to D3.
        /// </summary>
        private static void CreateRowYourBoat()
        {
            // A fresh list replaces any earlier one instead of appending, so repeated LoadSongs
            // calls do not double the melody.
            RowYourBoat = new List<string>();

            RowYourBoat.Add( "D3" );
            RowYourBoat.Add( "D3" );
            RowYourBoat.Add( "D3" );
            RowYourBoat.Add( "E3" );
            RowYourBoat.Add( "F#3" );
            RowYourBoat.Add( "F#3" );

            RowYourBoat.Add( "E3" );
            RowYourBoat.Add( "F#3" );

            RowYourBoat.Add( "G3" );
            RowYourBoat.Add( "A3" );

            RowYourBoat.Add( "D4" );
            RowYourBoat.Add( "D4" );
            RowYourBoat.Add( "D4" );
            RowYourBoat.Add( "A3" );
            RowYourBoat.Add( "A3" );
            RowYourBoat.Add( "A3" );
            RowYourBoat.Add( "F#3" );
            RowYourBoat.Add( "F#3" );
            RowYourBoat.Add( "F#3" );
            RowYourBoat.Add( "D3" );
            RowYourBoat.Add( "D3" );
            RowYourBoat.Add( "D3" );
            RowYourBoat.Add( "A3" );
            RowYourBoat.Add( "G3" );
            RowYourBoat.Add( "F#3" );
            RowYourBoat.Add( "E3" );
            RowYourBoat.Add( "D3" );

        }

        /// <summary>
        /// Builds 42 notes from E3 to C#4, using sharps only; the last 14 notes repeat the first 14
        /// exactly.
        /// </summary>
        private static void CreateTwinkle()
        {
            
            Twinkle = new List<string>();

            Twinkle.Add( "E3" );
            Twinkle.Add( "E3" );
            Twinkle.Add( "B3" );
            Twinkle.Add( "B3" );

            Twinkle.Add( "C#4" );
            Twinkle.Add( "C#4" );

            Twinkle.Add( "B3" );

            Twinkle.Add( "A3" );
            Twinkle.Add( "A3" );

            Twinkle.Add( "G#3" );
            Twinkle.Add( "G#3" );

            Twinkle.Add( "F#3" );
            Twinkle.Add( "F#3" );

            Twinkle.Add( "E3" );

            // The middle 14 notes are one 7-note phrase played twice.
            Twinkle.Add( "B3" );
            Twinkle.Add( "B3" );

            Twinkle.Add( "A3" );
            Twinkle.Add( "A3" );

            Twinkle.Add( "G#3" );
            Twinkle.Add( "G#3" );

            Twinkle.Add( "F#3" );

            Twinkle.Add( "B3" );
            Twinkle.Add( "B3" );

            Twinkle.Add( "A3" );
            Twinkle.Add( "A3" );

            Twinkle.Add( "G#3" );
            Twinkle.Add( "G#3" );

            Twinkle.Add( "F#3" );

            Twinkle.Add( "E3" );
            Twinkle.Add( "E3" );
            Twinkle.Add( "B3" );
            Twinkle.Add( "B3" );

            Twinkle.Add( "C#4" );
            Twinkle.Add( "C#4" );

            Twinkle.Add( "B3" );

            Twinkle.Add( "A3" );
            Twinkle.Add( "A3" );

            Twinkle.Add( "G#3" );
            Twinkle.Add( "G#3" );

            Twinkle.Add( "F#3" );
            Twinkle.Add( "F#3" );

            Twinkle.Add( "E3" );
        }

        /// <summary>
        /// Builds 47 notes ranging from G2 to G3.
        /// </summary>
        private static void CreateItsyBitsy()
        {
            ItsyBitsySpider = new List<string>();

            // Opens on G2, the lowest note in any of the three melodies.
            ItsyBitsySpider.Add( "G2" );
            ItsyBitsySpider.Add( "C3" );
            ItsyBitsySpider.Add( "C3" );
            ItsyBitsySpider.Add( "C3" );
            ItsyBitsySpider.Add( "D3" );
            ItsyBitsySpider.Add( "E3" );
            ItsyBitsySpider.Add( "E3" );
            ItsyBitsySpider.Add( "E3" );

            ItsyBitsySpider.Add( "D3" );
            ItsyBitsySpider.Add( "C3" );

            ItsyBitsySpider.Add( "D3" );
            ItsyBitsySpider.Add( "E3" );

            // After the opening phrase the melody climbs to G3, its highest note, before falling
            // back.
            ItsyBitsySpider.Add( "C3" );
            ItsyBitsySpider.Add( "E3" );
            ItsyBitsySpider.Add( "E3" );
            ItsyBitsySpider.Add( "F3" );
            ItsyBitsySpider.Add( "G3" );
            ItsyBitsySpider.Add( "G3" );
            ItsyBitsySpider.Add( "F3" );
            ItsyBitsySpider.Add( "E3" );

            ItsyBitsySpider.Add( "F3" );
            ItsyBitsySpider.Add( "G3" );

            ItsyBitsySpider.Add( "E3" );
            ItsyBitsySpider.Add( "C3" );
            ItsyBitsySpider.Add( "C3" );
            ItsyBitsySpider.Add( "D3" );
            ItsyBitsySpider.Add( "E3" );
            ItsyBitsySpider.Add( "E3" );

            ItsyBitsySpider.Add( "D3" );
            ItsyBitsySpider.Add( "C3" );

            ItsyBitsySpider.Add( "D3" );
            ItsyBitsySpider.Add( "E3" );

            ItsyBitsySpider.Add( "C3" );

            // The closing 14 notes are an extra G2 followed by the opening 13 notes again.
            ItsyBitsySpider.Add( "G2" );
            ItsyBitsySpider.Add( "G2" );
            ItsyBitsySpider.Add( "C3" );
            ItsyBitsySpider.Add( "C3" );
            ItsyBitsySpider.Add( "C3" );
            ItsyBitsySpider.Add( "D3" );
            ItsyBitsySpider.Add( "E3" );
            ItsyBitsySpider.Add( "E3" );
            ItsyBitsySpider.Add( "E3" );

            ItsyBitsySpider.Add( "D3" );
            ItsyBitsySpider.Add( "C3" );

            ItsyBitsySpider.Add( "D3" );
            ItsyBitsySpider.Add( "E3" );

            ItsyBitsySpider.Add( "C3" );
        }
    }
}
