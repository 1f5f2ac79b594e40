using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;
using Microsoft.Win32;
using System.IO;
using System.Globalization;

namespace InterstellarWar
{
    /// <summary>
    /// Interaction logic for MainUserControl.xaml
    /// </summary>
    public partial class MainUserControl : UserControl
    {
        //Used to generate random numbers.
        public Random rnd = new Random();

        //A description of the room you're in.
        string szRoomDescription;
        //The results of your last action.
        string szActionDescription;

        //Track information about each room.
        struct place
        {
            public string name; //Room name for display to the user
            /// <summary>
            /// Indexed 0 through 5 in the order north, south, east, west, up, down. A value of 0
            /// means no exit, and anything else is an index into p.
            /// </summary>
            public int[] exit; //Exit number for each compass direction.

            public place(string theName, int north, int south, int east, int west, int up, int down)
            {
                exit = new int[6];

                name = theName;
                exit[0] = north;
                exit[1] = south;
                exit[2] = east;
                exit[3] = west;
                exit[4] = up;
                exit[5] = down;
            }
        };
        //Instantiate an array of all rooms in game and default information.
        place[] p;

        //Track information about each object.
        struct adventure_object
        {
            public string name; //Name for display to the user
            /// <summary>
            /// 26 is used as "carried" because it is one past the last room (rooms are 1 through
            /// 25). Room 0 on the bag object (39) instead means the player is inside it.
            /// </summary>
            public int room; //Indicates which room the object is in, or 0 if not currently in a room, or 26 if carried.

            public adventure_object(string theName, int startingRoom)
            {
                name = theName;
                room = startingRoom;
            }
        };
        //Instantiate an array of all game objects and default information.
        adventure_object[] ob;

        //The current room that the player is in.
        int cp;

        //Tracks how long until you are transported.
        int transporterCountdown;

        //Track the level of oil on the lever.
        int oilLeverLevel;

        //Tracks what the valve pouch is currently filled with.
        int bagPouchFillCode;

        //True if the player is holding the vine.
        bool holdingVine;

        //The verb word the player typed.
        string verb_str;

        //The noun words the player typed.
        string noun_str;


        #region List of nouns that the game tries to recognize.

        //A list of nouns that users can try.  Matches the order of the noun list.
        private enum NounType
        {
            /// <summary>
            /// The order must match noun_list in input_command, since the enum value is used as the
            /// index. Several range checks (BUCK..BAG, IC..BOTT, NORT..UP) also depend on it.
            /// </summary>
            none, NORT, SOUT, EAST, WEST, UP, DOWN, OUT, TREE, VINE, PILE,
            ROCK, BODY, POND, SIGN, WIND, LEVE, KNOB, VALV, TRAN, BUTT, RED,
            GOLD, WHIT, SHUN, LIQU, BUCK, WREN, SILI, CRYS, IC, CHIP, BOTT, TONG,
            ROD, ARMO, TREA, PLAS, BAG, VIEW, PLAN, SHIP, DOOR, POOL, INVE, GAME,
            WHIR, DRIV, BOX, last
        };

        #endregion

        public MainUserControl()
        {
            InitializeComponent();

            // The game must be initialized before show_room, which reads p, ob and cp.
            initialize_game();
            show_room();

            szActionDescription = string.Empty;

            textBox1.Focus();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            DrawContents(drawingContext);
        }

        void trim_action_text()
        {
            // Drops whole lines from the front until the log is at most 2048 characters. If a
            // single line is longer and has no newline, the loop stops and the log stays over the
            // limit.
            while (szActionDescription.Length > 2048)
            {
                int index = szActionDescription.IndexOf('\n');
                if (index == -1)
                {
                    return;
                }
                szActionDescription = szActionDescription.Substring(index + 1);
            }
        }

        void initialize_game()
        {
            //Build list of the rooms in the game.  Designate the exits for all possible directions.
            p = new place[] { new place("", 0, 0, 0, 0, 0, 0),//One-based array.
                       new place("You are in a jungle full of dead foliage",0,0,0,0,0,0),//1
                       new place("You are at the top of a dead fern tree",0,0,0,0,0,1),
                       new place("You are in a desert wasteland",8,0,0,0,0,0),
                       new place("You are in a pile of rubble",0,0,0,0,0,0),
                       new place("You are in a completely decimated village.  The decimation seems to have been\ncaused by a single weapon",
                         10,6,9,3,0,0), //5
                       new place("You are in the outskirts of the village.  Technology seems to have been\npracticed and was thriving here once.",5,0,7,0,0,0),
                       new place("You are in the midst of a metal building that was destroyed along with the rest\nof the village",0,0,13,6,0,0),
                       new place("You are in a desert wasteland",0,3,0,0,0,0),
                       new place("You're on a twisting road leading into a mist",12,0,0,5,0,0),//9
                       new place("You're by a pond on a soft bank",0,5,0,0,0,0),
                       new place("You are in a shallow pond",0,10,0,0,0,0),
                       new place("You are in an ammonia-filled Jovian area",0,9,0,0,0,0),
                       new place("You're beside the destroyed metal building",14,0,0,7,0,0),//13
                       new place("You're right on top of a dangerous whirlpool of sand.  The sand is swirling\nfast enough to grind anything",0,13,0,0,0,0),
                       new place("You are in the sandy whirlpool",0,0,0,0,14,0),
                       new place("You are in a plastic four-way intersection",20,19,18,17,0,0),//16
                       new place("You are in the main control room",0,0,16,22,21,24),
                       new place("You are in a plastic room beside a vacuum oven",0,0,0,16,0,0),//18
                       new place("You are in the engine room",16,0,0,0,0,0),
                       new place("You are in a plastic storage room",0,16,0,0,0,0),
                       new place("You are in the viewing chamber",0,0,0,0,0,17),//21
                       new place("You are in a plastic transporter room",0,0,17,0,0,0),
                       new place("You are in the transporter",0,0,22,0,0,0),
                       new place("You are in a plastic computer room",0,0,0,0,17,0),//24
                       new place("You are in the vacuum oven",0,0,0,18,0,0)
                     };

            //Build list of objects in the game.  Designate the initial location of each object.
            ob = new adventure_object[] { new adventure_object("",0),//One based array
                                  new adventure_object("Dead fern tree",1), //1
                                  new adventure_object("Vine attached to tree",2),
                                  new adventure_object("Big pile of rocks",3),
                                  new adventure_object("Lower half of a body",8),
                                  new adventure_object("Shallow pond",10),
                                  new adventure_object("Large sign",9), //6
                                  new adventure_object("The bag is sealed",0), //To be moved into location where player is.
                                  new adventure_object("The bag is open",0), //To be moved into location where player is.
                                  new adventure_object("Dead body",6),
                                  new adventure_object("Small sign",13),
                                  new adventure_object("Window into engine",19),
                                  new adventure_object("Pulled-down lever",18), //12
                                  new adventure_object("Pushed-up lever",0), //To be moved into location where player is.
                                  new adventure_object("Large knob & valve",19),
                                  new adventure_object("Small valve control",0), //To be moved into location where player is.
                                  new adventure_object("Transporter",22),
                                  new adventure_object("Red button marked \"Limbo\"",17), //17
                                  new adventure_object("Gold button marked \"Fire\"",17),
                                  new adventure_object("White button marked \"Transport\"",22),
                                  new adventure_object("Chip shunt",24),
                                  new adventure_object("With chip in it",0), //To be moved into location where player is.
                                  new adventure_object("Liquefied wrench",0), //22
                                  new adventure_object("Empty bucket",13),
                                  new adventure_object("Bucket of water",0), //To be moved into location where the player is.
                                  new adventure_object("Bucket of ammonium hydroxide",0), //To be moved into location where the player is.
                                  new adventure_object("Bucket of liquefied wrench",0), //To be moved into location where the player is.
                                  new adventure_object("Wrench",0), //27
                                  new adventure_object("Piece of silicon",15),
                                  new adventure_object("Transistor crystals",0), //29
                                  new adventure_object("IC chip",0), //30
                                  new adventure_object("Empty magnetic bottle",20),
                                  new adventure_object("Magnetic bottle of fusile",0), //To be moved into location where the player is.
                                  new adventure_object("Reverse-charged bottle",0), //To be moved into location where player is.
                                  new adventure_object("Field-charged tongs",20), //34
                                  new adventure_object("Lightning rod",20),
                                  new adventure_object("Suit of hardened titanium armor",20), //36
                                  new adventure_object("You're wearing titanium armor",0), //To be moved into location where player is.
                                  new adventure_object("Crumpled \"peace\" treaty",17),
                                  new adventure_object("Large open plastic bag",7), //39
                                  new adventure_object("Narrow viewscreen",17),
                                  new adventure_object("A Barnardian planet",0), //41
                                  new adventure_object("Alpha-Centaurian space ship",0), //To be moved into location where player is.
                                  new adventure_object("Closed oven door",0), //To be moved into location where player is.
                                  new adventure_object("Open oven door",18),
                                  new adventure_object("Your decimated planet",21), //45
                                  new adventure_object("The air consists principally of ammonia",12),
                                  new adventure_object("Puddle of ammonium hydroxide",0), //To be moved into location where player is.
                                  new adventure_object("Empty drive box",19),
                                  new adventure_object("Drive box loaded with antimatter",0) //49
                                };

            //Start the player in the jungle.
            cp = 1;

            //Initialize everything else.
            transporterCountdown = 0;
            oilLeverLevel = 0;
            bagPouchFillCode = 0;
            holdingVine = false;
        }

        void show_room()
        {
            int t;
            bool flag;
            string[] directionNames = { "North", "South", "East", "West", "Up", "Down" };

            // ob[39].room == 0 means the player is inside the bag. The sealed bag (7) or open bag
            // (8), plus the valve control (15), follow cp so they appear in every room the player
            // rolls to. This must run before the ammonia check below, which tests ob[7].room
            // against cp.
            if (ob[39].room == 0)//While you are inside the bag, it moves with you.
            {
                // Only one of ob[7] and ob[8] is expected to be non-zero while inside. Ob[7] is
                // tested first, so a sealed bag wins.
                ob[15].room = cp;//move the valve with it there.
                if (ob[7].room > 0)
                    ob[7].room = cp;
                else
                    ob[8].room = cp;
            }

            // Entering room 12 is fatal unless the sealed bag is here. Because of the block above,
            // that means being inside the bag and having sealed it.
            if (cp == 12)//Ammonia air room.
            {
                if (ob[7].room != cp)//You died without a sealed bag.
                {
                    szActionDescription += "You were warned!  The atmosphere here killed you!\n";
                    adventure_over();
                }
            }

            //Show room
            szRoomDescription = p[cp].name + ".";

            flag = false;

            int lineLength = 0;
            // Starts at 1 because ob[0] is an empty placeholder with room 0.
            for (t = 1; t < ob.Length; t++)
            {
                if (ob[t].room == cp)
                {
                    if (!flag)
                    {
                        szRoomDescription += "  Visible items:\n\n";
                        flag = true;
                    }
                    // Wraps the item list before any line would pass 77 characters. Each entry
                    // adds its name length plus 3 for ".  ". For example, a 20-character name
                    // after lineLength 60 gives 80, so it starts a new line.
                    if (ob[t].name.Length + lineLength > 77)
                    {
                        szRoomDescription = szRoomDescription + "\n";
                        lineLength = 0;
                    }
                    szRoomDescription = szRoomDescription + ob[t].name + ".  ";
                    lineLength = lineLength + ob[t].name.Length + 3;
                }
            }

            flag = false;

            for (t = 0; t <= 5; t++)
            {
                if (p[cp].exit[t] != 0)
                {
                    if (!flag)
                    {
                        szRoomDescription += "\n\nObvious exits:";
                        flag = true;
                    }
                    szRoomDescription = szRoomDescription + " " + directionNames[t];
                }
            }

            // The countdown drops once per show_room call, and show_room runs after every command.
            // A value of 2 set by the white button therefore fires on the next command, not the
            // one that set it.
            if (transporterCountdown > 0)//Teleport magic happened after delay. Show results.
            {
                transporterCountdown--;
                if (transporterCountdown == 0)
                {
                    // Only a player standing in room 23 when the count reaches 0 is moved.
                    // Elsewhere the transport is spent with no effect.
                    if (cp != 23)//Not inside the transporter.
                        szActionDescription += "You see a brief glow come from the transporter.";
                    else//Inside the transporter, you are beamed to the village.
                    {
                        szActionDescription += "A deep glow surrounds you, and when it recedes...";
                        cp = 5;
                        // Recursion rebuilds the room text for room 5. The countdown is now 0, so
                        // the call does not recurse again.
                        show_room();
                    }
                }
            }

        }

        void DrawContents(DrawingContext dc)
        {
            //Show the results from the last player action.
            System.Windows.Point point = textBox1.TranslatePoint(new System.Windows.Point(0, 0), this);

            FormattedText formattedText;

            formattedText =
                    new FormattedText(
                        szActionDescription, //The textstring
                        CultureInfo.CurrentCulture, // Culture information for measuring line breaking information
                        FlowDirection.LeftToRight, //Plow the text left to right
                        new Typeface("Verdana"), //Set typeface to Verdana
                        12, //Set font size
                       System.Windows.Media.Brushes.Black //Set the font brush
                    );

            dc.DrawText(
                formattedText, //The text
                new System.Windows.Point(5, point.Y - formattedText.Height - 5));


            //Now show the location and room contents.
            formattedText =
                    new FormattedText(
                        szRoomDescription, //The textstring
                        CultureInfo.CurrentCulture, // Culture information for measuring line breaking information
                        FlowDirection.LeftToRight, //Plow the text left to right
                        new Typeface("Verdana"), //Set typeface to Verdana
                        12, //Set font size
                       System.Windows.Media.Brushes.Black //Set the font brush
                    );

            // Blanks the top band behind the room text so the text stays readable. 2000 is just a
            // width wide enough for the control.
            dc.DrawRectangle(System.Windows.Media.Brushes.White, null, new System.Windows.Rect(0, 0, 2000, formattedText.Height + 12));

            dc.DrawText(
                formattedText, //The text
                new System.Windows.Point(5, 5));

            dc.DrawLine(new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, 1), new System.Windows.Point(0, formattedText.Height + 10), new System.Windows.Point(2000, formattedText.Height + 10));

            //Show the "What is next" label.
            if (this.textBox1.Visibility == Visibility.Visible)
            {
                formattedText =
                    new FormattedText(
                        "  ------> What now? ", //The textstring
                        CultureInfo.CurrentCulture, // Culture information for measuring line breaking information
                        FlowDirection.LeftToRight, //Plow the text left to right
                        new Typeface("Verdana"), //Set typeface to Verdana
                        12, //Set font size
                       System.Windows.Media.Brushes.Black //Set the font brush
                    );

                dc.DrawText(
                    formattedText, //The text
                    new System.Windows.Point(5, point.Y + 4));
            }
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                string szCommand = textBox1.Text;

                int verb;
                NounType noun;
                if (input_command(szCommand, out verb, out noun)
                    )//If it was a valid verb and noun, do it.
                    do_command(verb, noun);

                textBox1.Text = string.Empty;
                trim_action_text();
                InvalidateVisual();
            }
        }

        #region Code to test player input against verb_list and noun_list

        /*! \brief Tests things typed in by user and gets the result of commands.
         *
         * \param szCommand The text the player entered.
         * \param verb The verb variable, which will need to be set by this function.
         * \param noun The noun variable, which will also need to be set.
         * \return true if the sentence was understandable, or false if the game didn't understand it.
         */

        bool input_command(string szCommand, out int verb, out NounType noun)
        {
            int t;
            string checkWord;

            //A list of verbs or actions that users can try.  Each has at most four letters.
            string[] verb_list = { "","N","S","E","W","U","D",
                                   "GO","CLIM","ENTE",".", "GET","TAKE","GRAB","HOLD","KEEP",//15
                                   "P","PUT","DROP","RELE","OUT","I","INVE","L",//23
                                   "LOOK","EXAM","SEAR","SEE","HELP","QUIT",//29
                                   "STOP","HALT","END","SAVE","LOAD",//34
                                   "OPEN","CLOS","SHUT","SEAL","DIG","KICK","PRES","PUSH",//42
                                   "TURN","INSE","PULL","FILL","EMPT","THRO",//48
                                   "HURL","WEAR","HIT","PUNC","READ","SWIN",//54
                                   "MAKE","COMB","MIX","FIX","FIT",//59
                                   "REMO","UNWE"//61
                                 };

            //A list of every noun that users can try. Each has at most four letters.
            string[] noun_list = { "","NORT","SOUT","EAST","WEST","UP","DOWN",
                                   "OUT","TREE","VINE","PILE", "ROCK","BODY",
                                   "POND","SIGN","WIND","LEVE","KNOB","VALV",
                                   "TRAN","BUTT","RED","GOLD","WHIT","SHUN",
                                   "LIQU","BUCK","WREN","SILI","CRYS","IC","CHIP",
                                   "BOTT","TONG","ROD","ARMO","TREA","PLAS","BAG",
                                   "VIEW","PLAN","SHIP","DOOR","POOL","INVE","GAME",
                                   "WHIR","DRIV","BOX"
                                 };

            verb = 0;
            noun = NounType.none;
            verb_str = string.Empty;
            noun_str = string.Empty;

            //Show what the user entered.
            szActionDescription += "  ------> What now? " + szCommand + "\n";

            //Parsing characters into verb, then noun (maximum thirty characters).
            //Look for first space char.
            for (t = 0; t < szCommand.Length && szCommand[t] != ' '; t++) ;

            //store verb portion.
            verb_str = szCommand.Substring(0, t);

            //Look for first nonspace char.
            int i = t;
            // A verb of 30 or more characters leaves noun_str empty, so any words after it are
            // ignored.
            if (i < 30)
            {
                for (; i < szCommand.Length && szCommand[i] == ' '; i++) ;
                //store noun portion if there is one.
                if (i < szCommand.Length)
                    noun_str = szCommand.Substring(i);
            }

            //Now look for verb in verb list.
            checkWord = verb_str;
            // Only the first four letters count, so "EXAMINE" and "EXAMPLE" both match EXAM. A
            // one- to three-letter entry such as "N" or "GO" matches only an exact word.
            if (checkWord.Length > 4)
                checkWord = checkWord.Substring(0, 4);
            checkWord = checkWord.ToUpper();

            // The verb number is the index in verb_list. do_command depends on these positions, so
            // inserting a word shifts every case after it.
            for (t = 1; t < verb_list.Length && checkWord != verb_list[t]; t++) ;

            //Found it?
            if (t < verb_list.Length)
                verb = t;//The array offset of the matching word is the number 
            else
            {
                szActionDescription = szActionDescription + "I don't know how to \"" +
                    verb_str + "\" something.\n";
                return false;
            }

            //Now look for noun.
            if (noun_str != string.Empty)
            {
                // The first word of the rest of the line is the noun, truncated to four letters.
                // "RED BUTTON" therefore becomes RED, and later words are dropped.
                checkWord = noun_str.Split(' ')[0];
                if (checkWord.Length > 4)
                    checkWord = checkWord.Substring(0, 4);
                checkWord = checkWord.ToUpper();

                NounType foundNoun;
                // noun_list must stay in the same order as NounType. The enum value is used
                // directly as the list index, and NounType.last marks the end.
                for (foundNoun = NounType.none + 1; foundNoun < NounType.last && checkWord != noun_list[(int)foundNoun]; foundNoun++) ;

                //Found it?
                if (foundNoun < NounType.last)
                    noun = foundNoun;
                else
                {
                    szActionDescription = szActionDescription + "I don't know what \"" + noun_str +
                        "\" is.\n";
                    return false;
                }

            }

            return true;
        }

        #endregion

        #region dispatch commands
        void do_command(int verb, NounType noun)
        {
            //dispatch to handle verbs.
            switch (verb)
            {
                case 1: //N
                case 2: //S
                case 3: //E
                case 4: //W
                case 5: //U
                case 6: //D
                    // Verbs 1 through 6 line up with exit indices 0 through 5: north, south, east,
                    // west, up, down.
                    move_dir(verb - 1);
                    break;
                case 7: //GO
                case 8: //CLIM
                case 9: //ENTE
                    verb_go(noun);
                    break;
                case 10: //.
                case 11: //GET
                case 12: //TAKE
                case 13: //GRAB
                case 14: //HOLD
                case 15: //KEEP
                    verb_take(noun);
                    break;
                case 16: //P
                case 17: //PUT
                case 18: //DROP
                case 19: //RELE
                    verb_drop(noun);
                    break;
                case 20: //OUT
                    verb_out();
                    break;
                case 21: //I
                case 22: //INVE
                    verb_inventory();
                    break;
                case 23: //L
                case 24: //LOOK
                case 25: //EXAM
                case 26: //SEAR
                case 27: //SEE
                    verb_look(noun);
                    break;
                case 28: //HELP
                    verb_help();
                    break;
                case 29: //QUIT
                case 30: //STOP
                case 31: //HALT
                case 32: //END
                    szActionDescription = szActionDescription + "Coward!\n";
                    adventure_over();
                    break;
                case 33: //SAVE
                    verb_save();
                    break;
                case 34: //LOAD
                    verb_load();
                    break;
                case 35: //OPEN
                    verb_open(noun);
                    break;
                case 36: //CLOS
                case 37: //SHUT
                case 38: //SEAL
                    verb_close(noun);
                    break;
                case 39: //DIG
                    verb_dig();
                    break;
                case 40: //KICK
                    verb_kick(noun);
                    break;
                case 41: //PRES
                case 42: //PUSH
                    verb_press(noun);
                    break;
                case 43: //TURN
                    verb_turn(noun);
                    break;
                case 44: //INSE
                    verb_insert(noun);
                    break;
                case 45: //PULL
                    verb_pull(noun);
                    break;
                case 46: //FILL
                    verb_fill(noun);
                    break;
                case 47: //EMPT
                    verb_empty(noun);
                    break;
                case 48: //THRO
                case 49: //HURL
                    verb_throw(noun);
                    break;
                case 50: //WEAR
                    verb_wear(noun);
                    break;
                case 51: //HIT
                case 52: //PUNC
                    verb_hit(noun);
                    break;
                case 53: //READ
                    verb_read(noun);
                    break;
                case 54: //SWIN
                    verb_swing();
                    break;
                case 55: //MAKE
                case 56: //COMB
                case 57: //MIX
                case 58: //FIX
                case 59: //FIT
                    verb_make(noun);
                    break;
                case 60: //REMO
                case 61: //UNWE
                    verb_remove(noun);
                    break;
            }

            // show_room runs after every command, including unknown-noun and blocked ones that
            // reached here. That call is what ticks the transporter and applies the room-12 death
            // check.
            show_room();
        }
        #endregion

        /// <summary>
        /// direc must be 0 through 5. An exit of 0 means no exit, since room 0 is the placeholder.
        /// </summary>
        void move_dir(int direc)
        {
            if (p[cp].exit[direc] != 0)
            {
                cp = p[cp].exit[direc];
                szActionDescription = szActionDescription + "Ok\n";
            }
            else szActionDescription    = szActionDescription + "There is no way to go that direction.\n"; 
        }

        void verb_what()
        {
            szActionDescription = szActionDescription + verb_str + " what?\n";
        }

        /*! \brief Converts a noun from our list to a matching object number if possible or 0 if not.
         *  Some nouns map to different objects based on whereabouts the player is, so sometimes the
         *  room number is necessary to know the object number.
         *
         * \param noun The Noun code.
         * \param room The room to look in.
         * \return integer object number into the ob[] array.
         */
        int MapNounToObject(NounType noun, int room)
        {
            switch (noun)
            {
                case NounType.TREE:
                    return 1;
                case NounType.VINE:
                    return 2;
                case NounType.PILE:
                case NounType.ROCK:
                    return 3;
                case NounType.BODY:
                    if (ob[4].room == room)//Lower half.
                        return 4;
                    return 9;//Upper half.
                case NounType.POND:
                    return 5;
                case NounType.SIGN:
                    if (ob[6].room == room)//Large sign.
                        return 6;
                    return 10;//Small sign.
                case NounType.WIND:
                    return 11;
                case NounType.LEVE:
                    if (ob[12].room == room)//Pulled-down lever.
                        return 12;
                    return 13;//Pushed-up lever.
                case NounType.KNOB:
                    return 14;//Large knob and valve.
                case NounType.VALV:
                    if (ob[15].room == room)//Small valve control.
                        return 15;
                    return 14;//Large knob and valve.
                case NounType.TRAN:
                    return 16;
                case NounType.RED:
                    return 17;
                case NounType.GOLD:
                    return 18;
                case NounType.WHIT:
                    return 19;
                case NounType.SHUN:
                    return 20;
                case NounType.LIQU:
                    return 22;
                case NounType.BUCK:
                    // The bucket variants are checked in order 23, 24, 25; bucket 26 is returned
                    // without a check. A caller that passes 26 as room gets the carried variant
                    // this way.
                    if (ob[23].room == room)
                        return 23; //Empty bucket.
                    else if (ob[24].room == room)
                        return 24; //Bucket of water.
                    else if (ob[25].room == room)
                        return 25; //Bucket of ammonia.
                    return 26; //Bucket of liquefied wrench.
                case NounType.WREN:
                    return 27;
                case NounType.SILI:
                    return 28;
                case NounType.CRYS:
                    return 29;
                case NounType.IC:
                case NounType.CHIP:
                    return 30;
                case NounType.BOTT:
                    if (ob[31].room == room)
                        return 31; //Empty bottle.
                    if (ob[32].room == room)
                        return 32; //Full bottle.
                    return 33; //Reverse-charged bottle.
                case NounType.TONG:
                    return 34;
                case NounType.ROD:
                    return 35;
                case NounType.ARMO:
                    return 36;
                case NounType.TREA:
                    return 38;
                case NounType.BAG:
                case NounType.PLAS:
                    return 39;
                case NounType.VIEW:
                    return 40;
                case NounType.PLAN:
                    if (ob[45].room == room)
                        return 45; //Your decimated planet.
                    return 41; //Barnardian planet
                case NounType.SHIP:
                    return 42;
                case NounType.DOOR:
                    if (ob[43].room == room)//Closed door.
                        return 43;
                    return 44;//Open door.
                case NounType.DRIV:
                case NounType.BOX:
                    if (ob[48].room == room)//Empty drive box.
                        return 48;
                    return 49;//Loaded with antimatter.
                default:
                    return 0; //Doesn't map.
            }
        }

        /*! \brief Player tried to pick up an object.
         */
        void verb_take(NounType noun)
        {
            if (noun == NounType.none)
            {
                verb_what();
                return;
            }
            if (noun == NounType.OUT && verb_str.ToUpper() == "GET")
            {
                //GET OUT means leaving the bag.
                verb_out();
                return;
            }
            if (noun == NounType.INVE)//Same as inventory.
            {
                verb_inventory();
                return;
            }
            if (noun >= NounType.NORT && noun <= NounType.UP)//Direction Nouns
            {
                szActionDescription = szActionDescription + "I don't get it.\n";
                return;
            }
            if (noun == NounType.DOWN)
            {
                szActionDescription = szActionDescription + "... and boogie!\n";
                return;
            }
            if (noun == NounType.VINE)
            {
                if (ob[2].room != cp)//Not near vine.
                {
                    szActionDescription = szActionDescription + "You don't see it here.\n";
                    return;
                }

                if (holdingVine)
                {
                    szActionDescription = szActionDescription + "You're already holding it.\n";
                    return;
                }

                szActionDescription = szActionDescription + "Ok, you're holding it.\n";
                holdingVine = true;
                return;
            }

            // Only nouns from BUCK through BAG in NounType order can be taken. Reordering the enum
            // changes what can be picked up.
            if (noun < NounType.BUCK || noun > NounType.BAG)
            {
                szActionDescription = szActionDescription + "It's beyond your power to do that.\n";
                return;
            }

            if (ob[39].room == 0)//Can't reach through bag.
            {
                szActionDescription = szActionDescription + "You can't reach through the bag.\n";
                return;
            }

            // Room 26 means carried. The check runs before taking, so a player already holding 7
            // items is refused and the eighth is never added.
            int carry_count = 0;
            for (int t = 1; t < ob.Length; t++)
                if (ob[t].room == 26)
                    carry_count++;//Increment count of object we're carrying.

            if (carry_count > 6)
            {
                szActionDescription = szActionDescription + "You are currently holding too much. Try: TAKE INVENTORY\n";
                return;
            }


            int theObject;

            //Translate noun to object in our list.
            theObject = MapNounToObject(noun, cp);

            // Room 26 is not a real room, so this also refuses an item that is already carried,
            // with "You don't see it here".
            if (ob[theObject].room != cp)//Not in same room.
            {
                szActionDescription = szActionDescription + "You don't see it here.\n";
                return;
            }

            //Take objects that are in the room.
            szActionDescription = szActionDescription + "Ok\n";
            ob[theObject].room = 26;

            // The bottle is moved to the inventory before the tongs check, so death happens with
            // the bottle already held.
            if (theObject == 33)//Took reverse-charged bottle without holding tongs.
            {
                if (ob[34].room != 26)//Field-charged tongs.
                {
                    szActionDescription = szActionDescription + "The antimatter neutralized your matter!  You no longer exist!\n";
                    adventure_over();
                }
            }
        } //verb_take

        /*! \brief Display inventory.
         *
         */
        void verb_inventory()
        {
            szActionDescription = szActionDescription + "You are currently holding the following:\n";
            bool flag = false;

            //List everything the player is carrying.
            int lineLength = 0;
            for (int t = 0; t < ob.Length; t++)
            {
                if (ob[t].room == 26)
                {
                    flag = true;
                    if (ob[t].name.Length + lineLength > 77)
                    {
                        szActionDescription = szActionDescription + "\n";
                        lineLength = 0;
                    }
                    szActionDescription = szActionDescription + ob[t].name + ".  ";
                    lineLength = lineLength + ob[t].name.Length + 3;
                }
            }

            if (!flag)
                szActionDescription = szActionDescription + "Nothing at all";

            szActionDescription = szActionDescription + "\n";
        } //verb_inventory

        /*! \brief Player tried to drop an object.
         */
        void verb_drop(NounType noun)
        {
            if (noun == NounType.none)
            {
                verb_what();
                return;
            }
            if (noun >= NounType.NORT && noun <= NounType.UP)//Direction Nouns
            {
                szActionDescription = szActionDescription + "I don't get it.\n";
                return;
            }
            if (noun == NounType.DOWN)
            {
                if (verb_str.ToUpper() == "PUT")//PUT DOWN means something different.
                    szActionDescription = szActionDescription + "You're ugly and your mother dresses you funny.\n";
                else
                    szActionDescription = szActionDescription + "You flatten yourself against the ground, then get back up, embarrassed.\n";
                return;
            }

            if (noun == NounType.VINE)
            {
                if (ob[2].room != cp)//Not near vine.
                {
                    szActionDescription = szActionDescription + "You don't see it here.\n";
                    return;
                }

                if (holdingVine == false)
                {
                    szActionDescription = szActionDescription + "You're aren't holding it.\n";
                    return;
                }

                szActionDescription = szActionDescription + "Ok, you let go of it.\n";
                holdingVine = false;
                return;
            }

            if (ob[39].room == 0)//Can't reach through bag.
            {
                szActionDescription = szActionDescription + "You can't reach through the bag.\n";
                return;
            }

            int theObject;
            //Translate noun to object in our list.
            theObject = MapNounToObject(noun,26);

            if (ob[theObject].room != 26)//Not carrying it.
            {
                szActionDescription = szActionDescription + "You're aren't holding it.\n";
                return;
            }

            //Drop objects.
            szActionDescription = szActionDescription + "Ok\n";
            ob[theObject].room = cp;

            // Dropping the wrench on the whirlpool edge (room 14) swaps it for the liquefied
            // wrench (22) lying here.
            if (theObject == 27 && cp == 14)//Wrench falls into whirlpool liquefies.
            {
                ob[theObject].room = 0;
                ob[22].room = cp;
            }
        } //verb_drop

        /*! \brief Player tried to LOOK or SEARCH, or EXAM some object.
         */
        void verb_look(NounType noun)
        {
            if (noun == NounType.BODY)
            {
                if (ob[4].room == cp)//At lower body.
                {
                    // The wrench can be found once only. Every later form of it (22, 26, the
                    // wrench itself) blocks a second find, as does a lever oiled to level 2.
                    if (ob[22].room == 0 &&//Not already found wrench.
                        ob[27].room == 0 &&//Not already carrying wrench.
                        ob[26].room == 0 &&//Not already carrying a bucket of liquefied wrench.
                        oilLeverLevel <= 1)//The lever hasn't been oiled.
                    {
                        szActionDescription = szActionDescription + "You found something.\n";
                        ob[27].room = cp;
                        return;
                    }
                    szActionDescription = szActionDescription + "You see nothing special.\n";
                    return;
                }
                if (ob[9].room != cp)
                {
                    szActionDescription = szActionDescription + "You don't see it here.\n";
                    return;
                }
                szActionDescription = szActionDescription + "The lower half of his body seems to have been blown far away by the same thing\nthat destroyed this village.  The upper half was in the process of pulling down\na lever in panic just before the lower half got blown away.  A sign above the\nlever reads: \"For emergency use only.\"\n";
                if (oilLeverLevel < 2)
                    szActionDescription = szActionDescription + "The dead body has bled the lever in place.\n";
                return;
            } else if (noun == NounType.WIND)
            {
                if (ob[11].room != cp)
                {
                    szActionDescription = szActionDescription + "You don't see it here.\n";
                    return;
                }
                szActionDescription = szActionDescription + "The engine contains highly fusile deuterium.\n";
                return;
            } else if (noun == NounType.PLAS || noun == NounType.BAG)
            {
                // Shows when the bag is here, carried (26) or the player is inside it (7 or 8).
                if (ob[39].room != cp && ob[39].room != 26 &&//The real bag isn't here.
                    ob[7].room == 0 && ob[8].room == 0)//The bag isn't here.
                {
                    szActionDescription = szActionDescription + "You don't see it here.\n";
                    return;
                }
                szActionDescription = szActionDescription +
                  "You'd have to roll around in order to move while inside it.  It can be closed,\nbut only from the inside.  Inside it is a small valve control, which opens &\ncloses the valve to a pouch on the outside of the bag.  The pouch on the bag is\n";
                if (bagPouchFillCode == 0)
                    szActionDescription = szActionDescription + "empty.\n";
                else if (bagPouchFillCode == 1)
                    szActionDescription = szActionDescription + "full of air.\n";
                else
                    szActionDescription = szActionDescription + "full of ammonia.\n";
                return;
            } else if (noun == NounType.TREA)
            {
                szActionDescription = szActionDescription + "There's writing on it.\n";
                return;
            } else if (noun == NounType.SIGN)
            {
                szActionDescription = szActionDescription + "There's writing on it.\n";
                return;
            }

            szActionDescription = szActionDescription + "You see nothing special.\n";
        } //verb_look

        void verb_open(NounType noun)
        {
            if (noun == NounType.none)
            {
                verb_what();
                return;
            }

            if (noun == NounType.VALV)
            {
                verb_turn(noun);
                return;
            }

            if (noun == NounType.DOOR)
            {
                // The door states are two objects: 43 is closed and 44 is open. Opening or closing
                // swaps which one sits in the room.
                if (ob[44].room == cp)//Already open.
                {
                    szActionDescription = szActionDescription + "It already is.\n";
                    return;
                }
                if (ob[43].room != cp)//Not here.
                {
                    szActionDescription = szActionDescription + "You don't see it here.\n";
                    return;
                }

                szActionDescription = szActionDescription + "Ok\n";
                ob[44].room = cp;//Open door.
                ob[43].room = 0;//Remove closed door.

                // Ob[13] is the pushed-up lever, which means the oven is on. Opening the door
                // while it is on is fatal.
                if (ob[13].room == cp)//Lever is pushed up, so the oven is on.
                {
                    szActionDescription = szActionDescription + "The oven was turned on!  You're fried!\n";
                    adventure_over();
                    return;
                }
            } else if (noun == NounType.PLAS || noun == NounType.BAG)
            {
                if (ob[39].room != 0)//You're not inside the bag.
                {
                    szActionDescription = szActionDescription + "You can't do that ... yet!\n";
                    return;
                }
                if (ob[8].room == cp)//Already open.
                {
                    szActionDescription = szActionDescription + "It already is.\n";
                    return;
                }

                szActionDescription = szActionDescription + "Ok\n";
                ob[7].room = 0;//Remove sealed bag.
                ob[8].room = cp;//Open up.
                // Opening the bag in room 12 kills at once, before the check in show_room could
                // run.
                if (cp == 12)//Ammonia air room.
                {
                    szActionDescription = szActionDescription + "You were warned!  The atmosphere here killed you!\n";
                    adventure_over();
                    return;
                }
            } else
            {
                szActionDescription = szActionDescription + "Oh, stop being weird.\n";
                return;
            }
        } //verb_open

        /*! \brief Player tried to DIG.
         */
        void verb_dig()
        {
            if (cp != 4)//Not at landslide.
            {
                szActionDescription = szActionDescription + "Nothing happens.\n";
                return;
            }

            szActionDescription = szActionDescription + "After about a minute of digging, you make it back out.\n";
            // Digging out of the landslide room returns the player to the desert, room 3. By then
            // verb_kick has opened an east exit there to the village.
            cp = 3;
        } //verb_dig

        /*! \brief Player tried to PRESS
         * \param noun the Noun the Player wanted to PRESS, if any.
         */
        void verb_press(NounType noun)
        {
            switch (noun)
            {
                case NounType.none:
                    verb_what();
                    return;
                case NounType.BUTT:
                    szActionDescription = szActionDescription + "Say again but use a color.\n";
                    break;
                case NounType.LEVE:
                    if (ob[12].room != cp)//Pushing up lever.
                    {
                        szActionDescription = szActionDescription + "You can't do that ... yet!\n";
                        return;
                    }
                    szActionDescription = szActionDescription + "Ok\n";
                    ob[13].room = cp;//Pushed-up lever.
                    ob[12].room = 0;//Pulled-down lever.
                    szActionDescription = szActionDescription +
                        "Through a window in the door, you see a red glow.\n";
                    // Ob[43] absent means the door is open, so turning the oven on with the door
                    // open is fatal.
                    if (ob[43].room != cp)//The door is open and the oven is on.
                    {
                        szActionDescription = szActionDescription + "And the heat comes out!  You're fried!\n";
                        adventure_over();
                        return;
                    }
                    // Silicon left in the oven (room 25) gains transistor crystals beside it. Both
                    // are needed for MAKE.
                    if (ob[28].room == 25)//There's a piece of silicon in the oven.
                    {
                        ob[29].room = 25;//Now it's baked into some transistors.
                    }
                    break;
                case NounType.RED:
                    if (ob[17].room != cp)//Pressing red button in main control room "limbo".
                    {
                        szActionDescription = szActionDescription + "You don't see it here.\n";
                        return;
                    }
                    if (ob[21].room == 0)//No chip in the shunt.
                    {
                        szActionDescription = szActionDescription + "Nothing happens.\n";
                        return;
                    }
                    // ob[49], the loaded drive box, must be somewhere, not necessarily here. Any
                    // room other than 0 counts.
                    if (ob[49].room == 0)//Don't have a drive box with antimatter.
                    {
                        szActionDescription = szActionDescription + "A mechanical voice intones, \"No drive fuel.\"\n";
                        return;
                    }
                    szActionDescription = szActionDescription +
                      "A tunnel of seemingly infinite length forms in front of your ship, and it is\nsuddenly whisked into it.  Stars pass by at tens of thousands of times the\nspeed of light for a few minutes, and then the \"limbo\" travel draws to a\nclose.\n";

                    // The jump uses up the fuel and resets the box to empty in the engine room, so
                    // a second jump needs another load.
                    ob[48].room = 19;//Move empty drive box into engine room.
                    ob[49].room = 0;//Remove drive box with antimatter.

                    //Remove your decimated planet from view.
                    ob[45].room = 0;

                    //Add the Barnardian planet and the enemy ship.
                    ob[41].room = 21;
                    ob[42].room = 21;
                    break;
                case NounType.GOLD:
                    if (ob[18].room != cp)//Pressing gold button in main control room "fire".
                    {
                        szActionDescription = szActionDescription + "You don't see it here.\n";
                        return;
                    }
                    if (ob[21].room == 0)//No chip in the shunt.
                    {
                        szActionDescription = szActionDescription + "Nothing happens.\n";
                        return;
                    }
                    szActionDescription = szActionDescription + "A missile streams out from this space ship, and\n";
                    if (ob[42].room == 0)//No enemy ship to target.
                    {
                        szActionDescription = szActionDescription + "travels harmlessly into into space\n";
                        break;
                    }
                    // rnd.Next(1, 3) returns 1 or 2, so a miss happens half the time. After a
                    // miss, Next(1, 4) returns 1 through 3, so the point defense laser saves the
                    // player two times in three.
                    if (rnd.Next(1, 3) == 1)//Missile missed!
                    {
                        szActionDescription = szActionDescription + "misses the enemy ship!\n";
                        szActionDescription = szActionDescription + "The enemy ship returns fire with its own missile!\n";
                        if (rnd.Next(1, 4) > 1)
                        {
                            szActionDescription = szActionDescription +
                              "Your point defense laser system knocks it out of the sky just in time before it\nreaches you!\n";
                        }
                        else//You got hit!
                        {
                            szActionDescription = szActionDescription +
                              "It hits you!  You die in a ball of fusing hydrogen!\n";
                            adventure_over();
                        }
                        break;
                    }
                    //Missile hit  enemy ship!
                    szActionDescription = szActionDescription +
                      "scores a direct hit!  In a soundless concussion of light, the entire enemy ship\nis enveloped in a thermonuclear fireball!\nYou've made the systems safe for peace! ... For now.\n";
                    adventure_over();
                    return;
                case NounType.WHIT:
                    if (ob[19].room != cp)//Pressing white button in transporter.
                    {
                        szActionDescription = szActionDescription + "You don't see it here.\n";
                        return;
                    }
                    szActionDescription = szActionDescription + "A mechanical voice intones, \"Transporter initializing.\"\n";
                    // 2 means the transport fires at the end of the second show_room call from
                    // now, which is after the next command. See show_room.
                    transporterCountdown = 2;
                    break;
                default:
                    szActionDescription = szActionDescription + "Oh, stop being weird.\n";
                    return;
            }
        } //verb_press

        /*! \brief Player tried to wear something.
         * \param noun the Noun the Player wanted to wear, if any.
         */
        void verb_wear(NounType noun)
        {            
            if (noun == NounType.none)
            {
                verb_what();
                return;
            }

            if (noun != NounType.ARMO)
            {
                szActionDescription = szActionDescription + "It's beyond your power to do that.\n";
                return;
            }

            if (ob[37].room == 26)//Already wearing it.
            {
                szActionDescription = szActionDescription + "You're already wearing it.\n";
                return;
            }

            if (ob[36].room != 26)//Not carrying it.
            {
                szActionDescription = szActionDescription + "You aren't holding it.\n";
                return;
            }

            szActionDescription = szActionDescription + "Ok\n";
            ob[37].room = 26;//Put on armor.
            ob[36].room = 0;//Remove from inventory.
        } //verb_wear

        /*! \brief Player tried to PULL something.
         * \param noun the Noun the Player wanted to PULL, if any.
         */
        void verb_pull(NounType noun)
        {
            if (noun == NounType.none)
            {
                verb_what();
                return;
            }
            if (noun != NounType.LEVE)
            {
                szActionDescription = szActionDescription + "You can't " + verb_str + " a " + noun_str + ".\n";
                return;
            }

            if (ob[12].room == cp)//Already down.
            {
                szActionDescription = szActionDescription + "It already is.\n";
                return;
            }
            // The pull-down lever in room 6 is the teleporter to the ship, room 16. It needs
            // oilLeverLevel 2: ammonia first, then the liquefied wrench.
            if (ob[9].room == cp)//At body with lever.
            {
                if (oilLeverLevel < 2)//The lever is rusted shut.
                    szActionDescription = szActionDescription + "Sorry, it's bled shut.\n";
                else//The lever is oiled, and transports you away.
                {
                    szActionDescription = szActionDescription + "A flash of light blinds you temporarily, and when you recover...\n";
                    cp = 16;
                }
                return;
            }
            // Pulling the oven lever puts back the pulled-down lever (12), which turns the oven
            // off.
            if (ob[13].room != cp)//No pushed-up lever here.
            {
                szActionDescription = szActionDescription + "You don't see it here.\n";
                return;
            }

            szActionDescription = szActionDescription + "Ok\nThe glow from the oven window ceases.\n";
            ob[12].room = cp;
            ob[13].room = 0;
        } //verb_pull

        /*! \brief Player tried to GO.
         * \param noun the Noun the Player wanted to GO someplace, if any.
         */
        void verb_go(NounType noun)
        {
            switch (noun)
            {
                case NounType.none:
                    verb_what();
                    return;
                case NounType.NORT:
                case NounType.SOUT:
                case NounType.EAST:
                case NounType.WEST:
                case NounType.UP:
                case NounType.DOWN: //Try to face the specified direction.
                    move_dir(noun - NounType.NORT);
                    break;
                case NounType.OUT:
                    // The GO OUT rejection applies only when the open bag is not here. GET OUT and
                    // other verbs fall through to verb_out, which gives its own refusal.
                    if (verb_str.ToUpper() == "GO" &&
                        ob[8].room != cp)
                    {
                        szActionDescription = szActionDescription + "Sorry, you're not my type.\n";
                        return;
                    }
                    verb_out();
                    break;
                case NounType.TREE:
                    if (ob[1].room != cp)//Not here.
                    {
                        szActionDescription = szActionDescription + "You don't see it here.\n";
                        return;
                    }
                    szActionDescription = szActionDescription + "Ok\n";
                    cp = 2;
                    break;
                case NounType.POND:
                    if (ob[5].room != cp)//Not here.
                    {
                        szActionDescription = szActionDescription + "You don't see it here.\n";
                        return;
                    }
                    szActionDescription = szActionDescription + "Ok\n";
                    cp = 11;
                    break;
                case NounType.TRAN:
                    if (ob[16].room != cp)//Not here.
                    {
                        szActionDescription = szActionDescription + "You don't see it here.\n";
                        return;
                    }
                    szActionDescription = szActionDescription + "Ok\n";
                    cp = 23;
                    break;
                case NounType.PLAS:
                case NounType.BAG:
                    if (ob[39].room != cp &&
                        ob[39].room != 26)//Not here or carrying it.
                    {
                        szActionDescription = szActionDescription + "You don't see it here.\n";
                        return;
                    }
                    szActionDescription = szActionDescription + "Ok\n";
                    // Room 0 on the bag object means the player is inside it. From here on,
                    // show_room moves the bag variants and the valve along with cp.
                    ob[39].room = 0;//move it into the room with you.
                    ob[8].room = cp;
                    ob[15].room = cp;
                    break;
                case NounType.DOOR:
                    if (ob[44].room != cp)//No open door here.
                    {
                        szActionDescription = szActionDescription + "You can't do that ... yet!\n";
                        return;
                    }
                    szActionDescription = szActionDescription + "Ok\n";
                    cp = 25;
                    break;
                case NounType.POOL:
                case NounType.WHIR:
                    if (cp == 15)//Already in the whirlpool.
                    {
                        szActionDescription = szActionDescription + "You're in it.\n";
                        return;
                    }
                    if (cp != 14)//Not here.
                    {
                        szActionDescription = szActionDescription + "You don't see it here.\n";
                        return;
                    }
                    // The move into the whirlpool happens before the armor check, so a player who
                    // dies here is in room 15.
                    cp = 15;//Go anyway into sandy whirlpool.
                    // Ob[37], worn armor, is moved only between 0 and 26. A value of 0 means the
                    // armor is not worn.
                    if (ob[37].room == 0)//Not wearing armor.
                    {
                        szActionDescription = szActionDescription + "I warned you!  You're ground up!\n";
                        adventure_over();
                        return;
                    }
                    break;
                default://Anything else, not a place to go.
                    szActionDescription = szActionDescription + "Oh, stop being weird.\n";
                    return;
            }
        } //verb_go

        /*! \brief Player held the vine and tried to SWING.
         */
        void verb_swing()
        {
            if (!holdingVine)//Not in position to swing.
            {
                szActionDescription = szActionDescription + "You can't do that ... yet!\n";
                return;
            }

            szActionDescription = szActionDescription + "Whoosh!\nIn the distance, you can almost hear Ron Ely yodeling.\n";
            cp = 3;
            holdingVine = false;
        } //verb_swing

        /*! \brief Player tried to LEAVE the bag.
         */
        void verb_out()
        {
            if (ob[8].room != cp)//Not here.
            {
                szActionDescription = szActionDescription + "You can't do that ... yet!\n";
                return;
            }
            szActionDescription = szActionDescription + "Ok\n";
            // Leaving is only possible with the bag open. The real bag object (39) is put down in
            // this room.
            ob[8].room = 0;//Close it.
            ob[15].room = 0;//Leave the parts inside.
            ob[39].room = cp;//Leave it here.
        } //verb_out

        /*! \brief Player tried to THROW something, usually all as an error.
         * \param noun the Noun the Player wanted to THROW, if any.
         */
        void verb_throw(NounType noun)
        {
            if (noun == NounType.UP)
            {
                szActionDescription = szActionDescription + "Barf!\n";
                return;
            }
            // Any throw other than the rod, and any throw at the whirlpool edge, acts as DROP.
            // That is how a thrown wrench can liquefy in room 14.
            if (noun != NounType.ROD || cp == 14)
            {
                verb_drop(noun);
                return;
            }

            if (ob[35].room != 26)
            {
                szActionDescription = szActionDescription + "You aren't holding it.\n";
                return;
            }
            ob[35].room = cp;
            szActionDescription = szActionDescription + "It flies into the air, catches a bolt, and brings it down to\n";
            // The lightning only reverses the bottle (32 to 33) when the fusile-filled bottle is
            // in this room. The rod stays here either way.
            if (ob[32].room != cp)
            {
                szActionDescription = szActionDescription + "Earth.\n";
                return;
            }
            szActionDescription = szActionDescription + "the bottle.\n";
            ob[33].room = cp; //Reverse change field on target bottle.
            ob[32].room = 0; //Remove field magnetized bottle.
        } //verb_throw

        /*! \brief Player tried to EMPTY something, usually a bucket.
         * \param noun the Noun the Player wanted to EMPTY, if any.
         */
        void verb_empty(NounType noun)
        {
            if (noun == NounType.none)
            {
                verb_what();
                return;
            }
            if (noun != NounType.BUCK)
            {
                szActionDescription = szActionDescription + "It's beyond your power to do that.\n";
                return;
            }

            // The empty bucket existing anywhere means no full variant is held, so the command
            // reports the bucket as already empty.
            if (ob[23].room != 0) //The bucket is already empty.
            {
                szActionDescription = szActionDescription + "It already is.\n";
                return;
            }

            if (ob[24].room != 26 && ob[25].room != 26 && ob[26].room != 26)//Water bucket, ammonia bucket, or bucket of liquid wrench.
            {
                szActionDescription = szActionDescription + "You aren't holding it.\n";
                return;
            }
            szActionDescription = szActionDescription + "Ok\n";

            // Whichever full bucket is held, it becomes the empty bucket in the inventory. Items
            // that are never set to 26 stay outside the carry count.
            ob[23].room = 26;
            if (ob[24].room == 26)//Water bucket.
            {
                ob[24].room = 0;
                return;
            }

            if (ob[25].room == 26)//Ammonia bucket.
            {
                ob[25].room = 0;
                if (ob[9].room == cp)
                {
                    szActionDescription = szActionDescription + "It's still rusty.\n";
                    // Ammonia must be applied at the lever first, giving level 1. Emptying the
                    // wrench bucket at level 0 only spills it, as handled below.
                    oilLeverLevel = 1;//Wrongly oiled, but better than nothing.
                }

                return;
            }

            ob[26].room = 0;//Bucket of liquefied wrench.

            // Spilling the liquefied wrench anywhere other than the primed lever leaves a puddle
            // of it that can be refilled.
            if (ob[9].room != cp || oilLeverLevel == 0)//Not at lever, or not yet treated with ammonia.
            {
                ob[22].room = cp;
                return;
            }
            szActionDescription = szActionDescription + "It's now oiled.\n";
            oilLeverLevel = 2;
        } //verb_empty

        /*! \brief Player tried to CLOSE something.
         * \param noun the Noun the Player wanted to CLOSE, if any.
         */
        void verb_close(NounType noun)
        {
            if (noun == NounType.none)
            {
                verb_what();
                return;
            }
            if (noun == NounType.DOOR)
            {
                if (ob[43].room == cp)//Already closed.
                {
                    szActionDescription = szActionDescription + "It already is.\n";
                    return;
                }
                if (ob[44].room != cp)//Not here.
                {
                    szActionDescription = szActionDescription + "You don't see it here.\n";
                    return;
                }

                szActionDescription = szActionDescription + "Ok\n";
                ob[44].room = 0;//Remove open from the room.
                ob[43].room = cp;//And make it closed.
                return;
            }

            if (noun == NounType.PLAS || noun == NounType.BAG)
            {
                if (ob[39].room != 0)//You're not inside the bag.
                {
                    szActionDescription = szActionDescription + "You can't do that ... yet!\n";
                    return;
                }
                if (ob[7].room == cp)//Already closed.
                {
                    szActionDescription = szActionDescription + "It already is.\n";
                    return;
                }

                szActionDescription = szActionDescription + "Ok\n";
                ob[7].room = cp;//Seal it.
                ob[8].room = 0;//Remove open bag.
                return;
            }

            szActionDescription = szActionDescription + "Oh, stop being weird.\n";
        } //verb_close

        /*! \brief Player tried to KICK something.
         * \param noun the Noun the Player wanted to KICK, if any.
         */
        void verb_kick(NounType noun)
        {
            if (noun == NounType.none)
            {
                verb_what();
                return;
            }
            if (noun != NounType.PILE && noun != NounType.ROCK)
            {
                szActionDescription = szActionDescription + "Nothing happens.\n";
                return;
            }

            if (ob[3].room != cp)//No rock pile here.
            {
                szActionDescription = szActionDescription + "You don't see it here.\n";
                return;
            }

            szActionDescription = szActionDescription + "Congratulations!  You've just caused a landslide!\n";
            ob[3].room = 0;
            cp = 4;//Landslide room.
            p[3].exit[2] = 5;//Exit to village through landslide.
        } //verb_kick

        /*! \brief Player tried to MAKE something. The noun is just a hint and is ignored.
         * \param noun the Noun the Player wanted to MAKE, if any.
         */
        void verb_make(NounType noun)
        {
            // Both silicon and crystals must be here or carried (26). The chip then appears in the
            // current room, not in the inventory.
            if ((ob[28].room != cp && ob[28].room != 26) ||//No silicon here or in inventory.
                (ob[29].room != cp && ob[29].room != 26))//No transistor crystals here or in inventory.
            {
                szActionDescription = szActionDescription + "You can't do that ... yet!\n";
                return;
            }

            szActionDescription = szActionDescription + "Ok\n";
            ob[30].room = cp;
            ob[29].room = 0;//Remove transistor crystals
            ob[28].room = 0;//Remove the silicon.
        } //verb_make

        /*! \brief Player tried to INSERT something, usually the IC chip or magnetic bottle.
         * \param noun the Noun the Player wanted to INSERT, if any.
         */
        void verb_insert(NounType noun)
        {
            if (noun == NounType.none)
            {
                verb_what();
                return;
            }
            // Only IC, CHIP and BOTT lie in this NounType range. This depends on the enum order.
            if (noun < NounType.IC || noun > NounType.BOTT)
            {
                szActionDescription = szActionDescription + "It's beyond your power to do that.\n";
                return;
            }

            if (noun == NounType.BOTT)
            {
                // The reverse-charged bottle must be carried (26) or here.
                if ((ob[33].room != 26 && ob[33].room != cp) ||//Don't have the magnetic bottle with field already hold of antimatter.
                   ob[48].room != cp)//The drive box isn't here.
                {
                    szActionDescription = szActionDescription + "You can't do that ... yet!\n";
                    return;
                }

                szActionDescription = szActionDescription + "Ok\n";
                ob[49].room = cp;//Show the loaded drive box here.
                ob[48].room = 0;//Take empty drive box from engine room.
                ob[33].room = 0;//Remove reverse-charged bottle.
                return;
            }

            //Must be IC chip now.
            if (ob[30].room != 26 && //Not carrying it.
                ob[30].room != cp)//Not in the room.
            {
                szActionDescription = szActionDescription + "You don't see it here.\n";
                return;
            }

            if (ob[20].room != cp)//Not near shunt.
            {
                szActionDescription = szActionDescription + "There is nothing here to insert it into.\n";
                return;
            }

            szActionDescription = szActionDescription + "Ok\n";
            ob[21].room = cp;//Show the chip in the shunt.
            ob[30].room = 0;//No IC chip.
        } //verb_insert

        /*! \brief Player asked for HELP
         */
        void verb_help()
        {
            if (ob[3].room == cp)//Looking at rock pile.
            {
                szActionDescription = szActionDescription + "Kung fu teaches you to use your feet.\n";
                return;
            }
            szActionDescription = szActionDescription +
              "Examine items and the messages that come to you.  Otherwise, help yourself!\n";
        } //verb_help

        /*! \brief Player tried to REMOVE the armor.
         * \param noun the Noun the Player wanted to REMOVE, if any.
         */
        void verb_remove(NounType noun)
        {
            if (noun == NounType.none)
            {
                verb_what();
                return;
            }
            if (noun != NounType.ARMO)
            {
                szActionDescription = szActionDescription + "It's beyond your power to do that.\n";
                return;
            }

            if (ob[37].room != 26)//Not wearing it.
            {
                szActionDescription = szActionDescription + "You aren't wearing it.\n";
                return;
            }

            szActionDescription = szActionDescription + "Ok\n";
            ob[37].room = 0;//No longer wearing armor.
            ob[36].room = 26; //Put it back into inventory.
        } //verb_remove

        /*! \brief Player tried to FILL something.
         * \param noun the Noun the Player wanted to FILL, if any.
         */
        void verb_fill(NounType noun)
        {
            if (noun == NounType.none)
            {
                verb_what();
                return;
            }

            if (noun != NounType.BUCK)
            {
                szActionDescription = szActionDescription + "You can't " + verb_str + " a " + noun_str + ".\n";
                return;
            }

            // Filling needs a source (the pond, room 11, or liquefied wrench here) and the empty
            // bucket carried or here. The full bucket takes the empty one's location, so a carried
            // bucket stays carried.
            if ((cp != 11 && ob[22].room != cp) ||//Not in the pond or near liquefied wrench.
                 (ob[23].room != 26 && ob[23].room != cp))//Don't have or see the empty bucket.
            {
                szActionDescription = szActionDescription + "You can't do that ... yet!\n";
                return;
            }

            szActionDescription = szActionDescription + "Ok\n";

            if (ob[22].room == cp)//Liquefied wrench.
            {
                ob[22].room = 0;
                ob[26].room = ob[23].room;//Empty bucket (26=in inventory)
                ob[23].room = 0;
                return;
            }

            // Ammonium hydroxide forms in the pond once ammonia gas is released there. In the pond
            // it takes priority over plain water.
            if (ob[47].room == cp)//Ammonium hydroxide bucket.
            {
                ob[47].room = 0;
                ob[25].room = ob[23].room;//Empty bucket (26=in inventory)
                ob[23].room = 0;
                return;
            }

            //Water
            //Add water.
            ob[24].room = ob[23].room;//Empty bucket (26=in inventory)
            ob[23].room = 0;
        } //verb_fill

        /*! \brief Player tried to save the game.
         */
        internal void verb_save()
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

            dlg.DefaultExt = ".sav";
            dlg.Filter = "Save files (.sav)|*.sav";

            // Show save file dialog box
            bool? result = dlg.ShowDialog();
            // ShowDialog returns false when the dialog is cancelled, so nothing is written in that
            // case.
            if (result != null)
            {
                // Process save file dialog box results
                if (result == true)
                {
                    // Save document
                    string filename = dlg.FileName;
                    StreamWriter saveFile;
                    try
                    {
                        saveFile = new StreamWriter(filename);
                    }
                    catch (Exception e)
                    {
                        szActionDescription = szActionDescription + "Error creating file \""
                            + filename + "\":\n" + e.Message + "\n";
                        return;
                    }

                    // The write order here must match verb_load exactly. Adding an object to ob
                    // changes the line count, so saves made before that point no longer line up.
                    for (int t = 0; t < ob.Length; t++)
                        saveFile.WriteLine(ob[t].room);
                    saveFile.WriteLine(p[3].exit[2]);
                    saveFile.WriteLine(cp);
                    saveFile.WriteLine(transporterCountdown);
                    saveFile.WriteLine(oilLeverLevel);
                    saveFile.WriteLine(bagPouchFillCode);
                    saveFile.WriteLine(holdingVine);
                
                    saveFile.Flush();
                    saveFile.Close();
                }
            }
        }

        /* Called when user presses the load button to pick a save file */
        internal void LoadGame()
        {
            // show_room is needed after loading so the room text and the bag or valve positions
            // follow the loaded cp. It also runs one transporter countdown tick.
            verb_load();
            show_room();
            InvalidateVisual();
        }

        /*! \brief Player tried to load the game.
         */
        void verb_load()
        {
            // Configure open file dialog box
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            dlg.DefaultExt = ".sav";
            dlg.Filter = "Save files (.sav)|*.sav";

            // Show open file dialog box
            bool? result = dlg.ShowDialog();
            if (result != null)
            {
                // A file was chosen
                if (result == true)
                {
                    // Load document
                    string filename = dlg.FileName;
                    StreamReader saveFile;
                    try
                    {
                        saveFile = new StreamReader(filename);
                    }
                    catch (Exception e)
                    {
                        szActionDescription = szActionDescription + "Could not open \"" + filename + "\":\n" 
                            + e.Message + "\n";
                        return;
                    }
                    // The save holds, one per line: every ob[].room in index order, then
                    // p[3].exit[2], cp, transporterCountdown, oilLeverLevel, bagPouchFillCode and
                    // holdingVine. Reading must follow the same order as verb_save.
                    try
                    {
                        string textData;
                        for (int t = 0; t < ob.Length; t++)
                        {
                            textData = saveFile.ReadLine();
                            // A file with fewer lines gives ReadLine null, and int.Parse throws;
                            // the catch then ends the adventure. Values read before the failure
                            // stay in effect, so state can be half loaded.
                            ob[t].room = int.Parse(textData);
                        }
                        textData = saveFile.ReadLine();
                        // The landslide exit is the only room exit changed during play (by
                        // verb_kick), so it is the only exit value saved and restored.
                        p[3].exit[2] = int.Parse(textData);
                        textData = saveFile.ReadLine();
                        cp = int.Parse(textData);
                        textData = saveFile.ReadLine();
                        transporterCountdown = int.Parse(textData);
                        textData = saveFile.ReadLine();
                        oilLeverLevel = int.Parse(textData);
                        textData = saveFile.ReadLine();
                        bagPouchFillCode = int.Parse(textData);
                        textData = saveFile.ReadLine();
                        holdingVine = bool.Parse(textData);
                        saveFile.Close();
                    }
                    catch (Exception e)
                    {
                        saveFile.Close();
                        szActionDescription = szActionDescription + "Error reading \""
                            + filename + "\":\n" + e.Message + "\n";
                        adventure_over();
                    }
                }
            }
        }

        /*! \brief Player tried to READ something.
         * \param noun the Noun the Player wanted to READ, if any.
         */
        void verb_read(NounType noun)
        {
            if (noun == NounType.none)
            {
                verb_what();
                return;
            }

            if (noun == NounType.TREA)
            {
                if (ob[38].room != cp && ob[38].room != 26)//Nowhere to be found.
                {
                    szActionDescription = szActionDescription + "You don't see it here.\n";
                    return;
                }
                szActionDescription = szActionDescription +
                  "\"We Alpha-Centaurians and humans agree to terms of peace, even though we want\nto tear each others' throats out.\nSigned,\nJames Carter\nHolsteader\"\nBoth signatures appear reluctant.\n";
                return;
            }

            if (noun != NounType.SIGN)
            {
                szActionDescription = szActionDescription + "You see nothing special.\n";
                return;
            }
            if (ob[10].room == cp)
            {
                szActionDescription = szActionDescription + "\"Get 'Derelict 2147' adventure for your TRS-80!\"\n";
                return;
            }
            if (ob[6].room != cp)//Not here.
            {
                szActionDescription = szActionDescription + "You don't see it here.\n";
                return;
            }
            szActionDescription = szActionDescription +
              "\"Warning -- dangerous gasses.  Do not enter.\"\n";
        } //verb_read

        /*! \brief Player tried to HIT a noun, no matter what.
         * \param noun the Noun the Player wanted to HIT, if any.
         */
        void verb_hit(NounType noun)
        {
            //A punch!
            szActionDescription = szActionDescription + "Nothing happens.\n";
        } //verb_hit

        /*! \brief Player tried to TURN something.
         * \param noun the Noun the Player wanted to TURN, if any.
         */
        void verb_turn(NounType noun)
        {
            if (noun == NounType.none)
            {
                verb_what();
                return;
            }

            if (noun != NounType.KNOB && noun != NounType.VALV)
            {
                szActionDescription = szActionDescription + "It's beyond your power to do that.\n";
                return;
            }

            if (ob[14].room == cp)//At the big knob.
            {
                szActionDescription = szActionDescription + "A stream of fusile deuterium shoots out from the engine, and\n";
                if (ob[31].room == cp || ob[31].room == 26)//The empty bottle is here or carried.
                {
                    szActionDescription = szActionDescription + "is instantly pulled into the magnetic bottle.\n";
                    ob[32].room = ob[31].room;//Bottle of fusile.
                    ob[31].room = 0;//Take away the empty one.
                    return;
                }
                // This repeats the condition of the enclosing if, so when no empty bottle is at
                // hand, the release is always fatal.
                if (ob[14].room == cp)
                {
                    szActionDescription = szActionDescription + "dissipates into the air, which eats right through your body by ion energy.\nYou are dissolved.\n";
                    adventure_over();
                    return;
                }
                return;
            }

            // A noun of KNOB away from the engine room is refused. VALV works only where the valve
            // control (15) is, which means inside the bag.
            if (noun == NounType.KNOB || ob[15].room != cp)
            {
                szActionDescription = szActionDescription + "You don't see it here.\n";
                return;
            }

            //Applying valve controls
            if (bagPouchFillCode > 0)//Pouch has air or ammonia now.
            {
                szActionDescription = szActionDescription + "The gas in the pouch escapes.\n";
                bagPouchFillCode = 0;//Empty now.

                // Venting a full pouch in the pond (room 11) forms the ammonium hydroxide puddle.
                // The game does not check whether the pouch held air or ammonia.
                if (cp == 11)//In the shallow pond.
                    ob[47].room = cp;//Ammonium hydroxide forms in the pond.
            }
            else
            {
                szActionDescription = szActionDescription + "Some gas from the surrounding air is sucked into the pouch.\n";
                // The pouch takes in whatever is in the current room: ammonia in room 12 (code 2),
                // air elsewhere (code 1). This code is what verb_look reports.
                if (cp == 12)//Ammonia-filled area.
                    bagPouchFillCode = 2;//Lethal ammonia.
                else
                    bagPouchFillCode = 1;//Air.
            }
        }//verb_turn.

        /// <summary>
        /// Ends play by hiding the input box. State is left as it is, so the room text and log stay
        /// drawn, and LOAD through LoadGame can still change it. The "What now?" prompt is drawn
        /// only while the box is visible.
        /// </summary>
        private void adventure_over()
        {
            textBox1.Visibility = Visibility.Hidden;
            szActionDescription += "\n\nThe adventure has ended.\n\n";

        }

	}
}
