using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.VisualBasic;
using System.IO;

namespace Groupwork_window_ratio
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        //set up how screen and underlying sprites are used

        //Screen items
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        animatedSprite animatedSprite;
        struct screen
        {
            public Texture2D image;
            public Rectangle rect;
            public float size;
            /// <summary>
            /// Scales the image uniformly by sizeratio and anchors it at the top left corner.
            /// </summary>
            public screen(ContentManager content, string filename, float sizeratio)
            {
                image = content.Load<Texture2D>(filename);
                size = sizeratio;
                rect.Width = (int)(image.Width * size);
                rect.Height = (int)(image.Height * size);
                rect.X = 0; rect.Y = 0;
            }
        }
        screen bridge, water;
        struct graphic2D
        {
            public Texture2D image;
            public Rectangle rect;
            public graphic2D(ContentManager content, string filename, int dwidth, int dheight)
            {
                image = content.Load<Texture2D>(filename);
                // Scales the image to the given width, keeping its aspect ratio, and centres it
                // vertically in dheight. Example: a 360x500 image with dwidth 720 gives ratio 2, a
                // height of 1000 and Y 0. With dwidth 0 the rect is empty, so callers set its size
                // afterwards.
                float sizeratio = dwidth / (float)image.Width;
                rect.Width = dwidth;
                rect.Height = (int)(image.Height * sizeratio);
                rect.X = 0;
                rect.Y = ((dheight - rect.Height) / 2);
            }
        }
        graphic2D MainImage, Tutorial, gameOverImage, HealthBase, HealthBar, ChargeBar, ChargeBase, ui;
        //structure used for all sprites in the game world (includes all elements needed)
        struct sprite2D
        {
            public Texture2D image;
            public Rectangle rect;
            public float size;
            public float rotation;
            public Vector3 position;
            public Vector3 velocity;
            public Vector2 origin;
            public BoundingBox bbox;
            public BoundingSphere bsphere;
            public int score;
            public int health;
            public Color colour;
            public bool visible;
            public float firedtime;
            public float lastfiredtime;
            public float lasthittime;
            public bool timeron;
            public int AttackCharge;
            public int Kills;
            public int hits;
            public int totalkills;
        }
        //sprites to display
        sprite2D[] Grunt = new sprite2D[99];
        sprite2D[] Shield = new sprite2D[99];
        sprite2D[] Archer = new sprite2D[99];
        sprite2D player, hitbox, wall1, wall2, Sboard, banner;
        struct Arrow
        {
            public Texture2D image;
            public Rectangle rect;
            public float size;
            public Vector3 position;
            public Vector3 velocity;
            public Vector2 origin;
            public BoundingSphere bsphere;
            public bool visible;
            public float firedtime;
            public float lastfiredtime;

        }
        Arrow arrow;

        SpriteFont mainFont;

        string messagestring = "";
        string playerName = "";
        Random randomiser = new Random();
        public int requiredKills = 15;
        float waveSpeedModifier = 0.25f;
        int waveNumber = 1; //number of waves the player has currently endured

        bool gameOver;
        bool MainMenuVisible, TutorialVisible;

        bool highScoreSwitch;

        //set up the structure for highscore info
        struct ScoreType
        {
            public string name;
            public int bestscore;
        }
        /// <summary>
        /// Eleven slots, not ten: slots 0 to 9 are the table that is shown and saved, and slot 10
        /// holds the entry just played, so the sort has somewhere to push the lowest score out of
        /// the top ten.
        /// </summary>
        ScoreType[] highscoretable = new ScoreType[11];
        //info for file handling
        int i = 0;
        bool displayscore = false;

        //sounds
        Song  BGM;
        SoundEffect SFX;

        //Main Game World Creation
        public Game1()
        {  graphics = new GraphicsDeviceManager(this);   
            Content.RootDirectory = "Content";
            graphics.PreferredBackBufferWidth = 720;
            graphics.PreferredBackBufferHeight = 1000;
            water.size = 10.0f;
        }
        //Standard start point for game
        protected override void Initialize()
        {     

            base.Initialize();
        }

        protected override void LoadContent()
        {          
            spriteBatch = new SpriteBatch(GraphicsDevice);         
            //load the highscore file
            ReadFile();           

            //Populate game world elements with sprites

            water.image = Content.Load<Texture2D>("watersheet1");
            animatedSprite = new animatedSprite(water.image, 4, 4);
            bridge.image = Content.Load<Texture2D>("gamescreen");
            bridge.rect.Width = bridge.image.Width;
            bridge.rect.Height = bridge.image.Height;

            wall1.image = Content.Load<Texture2D>("stonewall50");
            wall1.size = 1;
            wall1.origin.X = wall1.image.Width / 2;
            wall1.origin.Y = wall1.image.Height / 2;
            wall1.rect.Width = wall1.image.Width;
            wall1.rect.Height = wall1.image.Height;

            wall2.image = Content.Load<Texture2D>("stonewall50");
            wall2.size = 1;
            wall2.origin.X = wall2.image.Width / 2;
            wall2.origin.Y = wall2.image.Height / 2;
            wall2.rect.Width = wall2.image.Width;
            wall2.rect.Height = wall2.image.Height;

            Sboard.image = Content.Load<Texture2D>("scoreboard");
            Sboard.size = 1.1f;
            Sboard.origin.X = Sboard.image.Width / 2;
            Sboard.origin.Y = Sboard.image.Height / 2;
            Sboard.rect.Width = (int)(Sboard.image.Width * Sboard.size);
            Sboard.rect.Height = (int)(Sboard.image.Height * Sboard.size);

            banner.image = Content.Load<Texture2D>("banner");
            banner.size = 1.1f;
            banner.origin.X = banner.image.Width / 2;
            banner.origin.Y = banner.image.Height / 2;
            banner.rect.Width = (int)(banner.image.Width * banner.size);
            banner.rect.Height = (int)(banner.image.Height * banner.size);
            banner.rect.X = 360;
            banner.rect.Y = 500;
            banner.visible = false;
            banner.lastfiredtime = 0;
            banner.timeron = true;



            MainImage = new graphic2D(Content, "MainMenu", 720, 1000);
            Tutorial = new graphic2D(Content, "Controls", 720, 1000);
            gameOverImage = new graphic2D(Content, "GameOver", 720, 1000);
            ui = new graphic2D(Content, "UserInterface", 720, 1000);
  

            mainFont = Content.Load<SpriteFont>("placeholder");
            BGM = Content.Load<Song>("Bgm");
            MediaPlayer.Play(BGM);
            MediaPlayer.IsRepeating = true;
            SFX = Content.Load<SoundEffect>("SFX");

            // A target width of 0 gives an empty rect, so the width and height are set directly
            // below.
            HealthBase = new graphic2D(Content, "healthloss", 0, 10);           
            HealthBase.rect.Width = 300;
            HealthBase.rect.Height = HealthBase.image.Height;
            HealthBar = new graphic2D(Content, "health", 0, 10);           
            HealthBar.rect.Width = HealthBar.image.Width;
            HealthBar.rect.Height = HealthBar.image.Height;
            ChargeBar = new graphic2D(Content, "attackcharge", 0, 100);
            ChargeBar.rect.Width = ChargeBar.image.Width;
            ChargeBar.rect.Height = ChargeBar.image.Height;
            ChargeBase = new graphic2D(Content, "attackuse", 0, 100);
            ChargeBase.rect.Width = 300;
            ChargeBase.rect.Height = ChargeBase.image.Height;


            player.image = Content.Load<Texture2D>("Player-Unit");
            player.size = 0.5f;
            player.origin.X = player.image.Width / 2;
            player.origin.Y = player.image.Height / 2;
            player.rect.Width = (int)(player.image.Width * player.size);
            player.rect.Height = (int)(player.image.Height * player.size);

            hitbox.image = Content.Load<Texture2D>("Attack");
            hitbox.size = 0.15f;
            hitbox.origin.X = hitbox.image.Width / 2;
            hitbox.origin.Y = hitbox.image.Height / 2;
            hitbox.rect.Width = (int)(hitbox.image.Width * hitbox.size);
            hitbox.rect.Height = (int)(hitbox.image.Height * hitbox.size);
            hitbox.score = 0;
            hitbox.health = 3;
            hitbox.bbox = new BoundingBox(Vector3.Zero, Vector3.Zero);
            hitbox.bsphere = new BoundingSphere(Vector3.Zero, 0.0f);
            hitbox.velocity = Vector3.Zero;
            hitbox.rect.X = 360;
            hitbox.rect.Y = 50;
            hitbox.rotation = 0.0f;
            hitbox.visible = false;

            MainMenuVisible = true;
            TutorialVisible = false;

            player.score = 0;
            player.health = 100;
            player.bbox = new BoundingBox(Vector3.Zero, Vector3.Zero);
            player.bsphere = new BoundingSphere(Vector3.Zero, 0.0f);
            player.velocity = Vector3.Zero;
            player.rect.X = 360;
            player.rect.Y = 150;
            player.rotation = 0.0f;
            player.visible = false;
            player.AttackCharge = 100;
            player.lastfiredtime = 0.0f;
            player.lasthittime = 0.0f;
            player.Kills = 0;

            arrow.image = Content.Load<Texture2D>("Arrow-Sprite");
            arrow.size = 2;
            arrow.origin.X = arrow.image.Width / 2;
            arrow.origin.Y = arrow.image.Height / 2;
            arrow.rect.Width = (int)(arrow.image.Width * arrow.size);
            arrow.rect.Height = (int)(arrow.image.Height * arrow.size);
            arrow.visible = false;
            arrow.lastfiredtime = 0.0f;

            //Reset all sprite to ensure they work right each game
            reset();
        }

        void ReadFile()
        {
            string input;

            if (File.Exists("Highscore.txt"))
            {
                StreamReader infile = new StreamReader("Highscore.txt");
                //read into file
                while (!infile.EndOfStream)
                {
                    // The file holds pairs of lines, a name and then a score. Each pass of the
                    // loop takes one whole pair.
                    input = infile.ReadLine();
                    input = input.Trim();
                    highscoretable[i].name = input;
                    input = infile.ReadLine();
                    input = input.Trim();
                    // The score goes through decimal and is then cast, so a text value such as
                    // "12.7" is stored as 12. The cast drops the fraction rather than rounding it.
                    highscoretable[i].bestscore = (int)Convert.ToDecimal(input);
                    i += 1;
                }
                infile.Close();
            }
        }
        
        void scoreboard()
        {
            //Output Highscore Information
            messagestring = "";
            // Only the first ten slots are shown. Slot 10 holds whatever was sorted out of the
            // table.
            for (i = 0; i < 10; i++)
            {
                messagestring += highscoretable[i].name + "    " + Convert.ToString(highscoretable[i].bestscore) + "\n";
            }
        }
        /// <summary>
        /// An exchange sort over all eleven slots, from highest score to lowest. Slot j is swapped
        /// only when a later slot is strictly greater, so equal scores keep their order. A new
        /// entry that ties an existing score therefore stays below it.
        /// </summary>
        void sortscores()
        {
            //this function places the data into the highscore table and then sorts it to from highest score to lowest score
            int j = 0, k = 0, swapscore = 0;
            string swapname = "";

            highscoretable[10].name = playerName;
            // The table stores the raw kill total. The on-screen score is this value times 100, so
            // a saved 12 was shown as 1200 during play.
            highscoretable[10].bestscore = player.totalkills;

            for (j = 0; j < 10; j++)
            {
                k = j + 1;
                while (k <= 10)
                {
                    //if the highscore array at position j is less than player it will replace the information
                    //with the contents of position k
                    if (highscoretable[j].bestscore < highscoretable[k].bestscore)
                    {
                        swapname = highscoretable[k].name;
                        swapscore = highscoretable[k].bestscore;
                        highscoretable[k].name = highscoretable[j].name;
                        highscoretable[k].bestscore = highscoretable[j].bestscore;
                        highscoretable[j].name = swapname;
                        highscoretable[j].bestscore = swapscore;
                    }
                    k++;
                }
            }
        }
        void WriteFile()
        {
            //Create a new file which will write to a file called "Highscore.txt"
            StreamWriter outfile = new StreamWriter("Highscore.txt");

            //outs the highscore table from the array created
            for (i = 0; i <= 9; i++)
            {
                outfile.WriteLine(highscoretable[i].name);
                outfile.WriteLine(Convert.ToString(highscoretable[i].bestscore));
            }
            //Close the file once they have outputted the following information
            outfile.Close();
        }

        void reset()
        {
            //resets the game so that enemies are back at the start and no longer visible, and health/score/charge attack are reset

            player.position = new Vector3(360, 150, 0);
            hitbox.position = player.position;
            hitbox.visible = false;
            player.score = 0;
            player.health = 100;
            player.AttackCharge = 100;
            player.Kills = 0;
            Sboard.position = new Vector3(185, 535, 0);

            resetEnemy();

            gameOver = false;
            highScoreSwitch = false;

        }

        /// <summary>
        /// Each wave places requiredKills / 3 of each enemy type. With the starting 15 that is 5
        /// grunts, 5 shields and 5 archers, 15 in all, which equals the kills needed to clear the
        /// wave. Each wave adds 3 to requiredKills, so it adds one more of each type. The arrays
        /// hold 99, so requiredKills / 3 must stay at or below 99.
        /// </summary>
        void resetEnemy()
        {
            //sorts out how many units will be on screen and resets them

            for (int i = 0; i < requiredKills / 3; i++)
            {
                //sorts out how many grunt units will be on screen

                Grunt[i].image = Content.Load<Texture2D>("Grunt-Unit");
                Grunt[i].bbox = new BoundingBox(Vector3.Zero, Vector3.Zero);
                Grunt[i].bsphere = new BoundingSphere(Grunt[i].position, (Grunt[i].rect.Width / 2));
                // Worked numbers for wave 1: x speed is 0.25 + 1 = 1.25 and y speed is -1.25 per
                // frame. Negative Y moves the grunt up the screen, towards the player's starting
                // row.
                Grunt[i].velocity = new Vector3(waveSpeedModifier + waveNumber, (-1) - waveSpeedModifier, 0f);
                Grunt[i].size = 0.5f;
                Grunt[i].origin.X = Grunt[i].image.Width / 2;
                Grunt[i].origin.Y = Grunt[i].image.Height / 2;
                Grunt[i].rect.Width = (int)(Grunt[i].image.Width * Grunt[i].size);
                Grunt[i].rect.Height = (int)(Grunt[i].image.Height * Grunt[i].size);
                Grunt[i].rotation = 0f;
                Grunt[i].colour = Color.White;
                Grunt[i].visible = true;
                Grunt[i].position.X = 160 + randomiser.Next(415);
                // Enemies start low on the bridge, at y 950 for grunts, 900 for shields and 850
                // for archers, and advance upward.
                Grunt[i].position.Y = 950 - Grunt[i].image.Height / 2;
                Grunt[i].rect.X = 140 + (140 * i);
                Grunt[i].rect.Y = 950 - Grunt[i].image.Height / 2;
                Grunt[i].hits = 1;

                //sorts out how many shield units will be on screen
                Shield[i].image = Content.Load<Texture2D>("Shield-Unit");
                Shield[i].bbox = new BoundingBox(Vector3.Zero, Vector3.Zero);
                Shield[i].bsphere = new BoundingSphere(Shield[i].position, (Shield[i].rect.Width / 2)); ;
                // Shields have no sideways speed. On wave 1 their y speed is -1 - 0.125 = -1.125
                // per frame.
                Shield[i].velocity = new Vector3(0f, (-1 - (waveSpeedModifier / 2)), 0f);
                Shield[i].size = 0.5f;
                Shield[i].origin.X = Shield[i].image.Width / 2;
                Shield[i].origin.Y = Shield[i].image.Height / 2;
                Shield[i].rect.Width = (int)(Shield[i].image.Width * Shield[i].size);
                Shield[i].rect.Height = (int)(Shield[i].image.Height * Shield[i].size);
                Shield[i].rotation = 0f;
                Shield[i].hits = 2;
                Shield[i].colour = Color.White;
                Shield[i].visible = true;
                Shield[i].position.X = 160 + randomiser.Next(415);
                Shield[i].position.Y = 900 - Shield[i].image.Height / 2;
                Shield[i].rect.X = 170;
                Shield[i].rect.Y = 900 - Shield[i].image.Height / 2;

                //sorts out how many archer units will be on screen
                Archer[i].image = Content.Load<Texture2D>("Archer-Unit");
                Archer[i].bbox = new BoundingBox(Vector3.Zero, Vector3.Zero);
                Archer[i].bsphere = new BoundingSphere(Archer[i].position, (Archer[i].rect.Width / 2)); ;
                // Archers only move sideways, 5 pixels a frame, and bounce between the bridge
                // edges.
                Archer[i].velocity = new Vector3(-5f, 0f, 0f);
                Archer[i].size = 0.5f;
                Archer[i].origin.X = Archer[i].image.Width / 2;
                Archer[i].origin.Y = Archer[i].image.Height / 2;
                Archer[i].rect.Width = (int)(Archer[i].image.Width * Archer[i].size);
                Archer[i].rect.Height = (int)(Archer[i].image.Height * Archer[i].size);
                Archer[i].rotation = 0f;
                Archer[i].colour = Color.White;
                Archer[i].visible = true;
                Archer[i].hits = 1;
                Archer[i].position.X = 160 + randomiser.Next(415);
                Archer[i].position.Y = 850 - Archer[i].image.Height / 2;
                Archer[i].rect.X = 140 * i;
                Archer[i].rect.Y = 850 - Archer[i].image.Height / 2;

            }

            //resets the wall sprites 
            wall1.bbox = new BoundingBox(new Vector3(wall1.position.X - (wall1.rect.Width / 2), wall1.position.Y - (wall1.rect.Height / 2), 0f), new Vector3(wall1.position.X + (wall1.rect.Width / 2), wall1.position.Y + (wall1.rect.Height / 2), 0f));
            wall2.bbox = new BoundingBox(new Vector3(wall2.position.X - (wall2.rect.Width / 2), wall2.position.Y - (wall2.rect.Height / 2), 0f), new Vector3(wall2.position.X + (wall2.rect.Width / 2), wall2.position.Y + (wall2.rect.Height / 2), 0f));

        }

        void EnemyAttack()
        {
            //allows enemy to attack the player but ensures all units alive can attack player the moment they get to the bottom


            for (int i = 0; i < requiredKills / 3; i++)
            {
                if (Grunt[i].visible && Grunt[i].bsphere.Intersects(player.bsphere))
                {
                    player.health = player.health - 5;
                }
                if (Shield[i].visible && Shield[i].bsphere.Intersects(player.bsphere))
                {
                    player.health = player.health - 5;
                }
            }
        }

        void PlayerAttack()
        {
            //allows the players to attack units once their attack button has been pressed
            if (hitbox.visible)
            {
                for (int i = 0; i < requiredKills / 3; i++)
                {
                    if (Grunt[i].visible && hitbox.bsphere.Intersects(Grunt[i].bsphere))
                    {
                        //if the hitbox collides with grunt then the grunt will loose one of its hits and if that hit count reaches 0 then they will be removed from field of play
                        Grunt[i].hits -= 1;
                        if (Grunt[i].hits <= 0)
                        {
                            Grunt[i].visible = false;
                            player.Kills += 1;
                            player.totalkills = player.totalkills + 1;
                            SFX.Play();
                        }
                    }

                    if (Archer[i].visible && hitbox.bsphere.Intersects(Archer[i].bsphere))
                    {
                        //if the hitbox collides with archer then the archer will loose one of its hits and if that hit count reaches 0 then they will be removed from field of play
                        Archer[i].hits -= 1;
                        if (Archer[i].hits <= 0)
                        {
                            Archer[i].visible = false;
                            player.Kills += 1;
                            player.totalkills = player.totalkills + 1;
                            SFX.Play();
                        }
                    }
                    if (Shield[i].visible && hitbox.bsphere.Intersects(Shield[i].bsphere))
                    {
                        //if the hitbox collides with sheld then the shield will loose one of its hits and if that hit count reaches 0 then they will be removed from field of play
                        Shield[i].hits -= 1;
                        if (Shield[i].hits <= 0)
                        {
                            Shield[i].visible = false;
                            player.Kills += 1;
                            player.totalkills = player.totalkills + 1;
                            SFX.Play();
                        }
                    }
                }
                player.visible = false;
                hitbox.visible = true;
                player.AttackCharge = 0;
            }
        }

        /// <summary>
        /// The table is written when content unloads, which happens when the game closes, including
        /// through the Escape or Back exit.
        /// </summary>
        protected override void UnloadContent()
        {
            //Outputs the highscore tables once the game is closed
            WriteFile();
        }

        protected override void Update(GameTime gameTime)
        {
            //calls fors information regarding player movement and player attacks
            GamePadState currentGPState = GamePad.GetState(PlayerIndex.One);
            KeyboardState keyboardState = Keyboard.GetState();

           
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || keyboardState.IsKeyDown(Keys.Escape)) Exit();
            //Checks what the player should be shown

            //Options 1: What to do if the player is at the Main Menu Screen
            if (currentGPState.Buttons.A == ButtonState.Pressed || keyboardState.IsKeyDown(Keys.Enter))
            {
                MainMenuVisible = false;
                TutorialVisible = true;
            }
            //Option 2: What to do if the player is at the Tutorial Screen
            if (TutorialVisible && (currentGPState.Buttons.B == ButtonState.Pressed || keyboardState.IsKeyDown(Keys.Space)))
            {
                TutorialVisible = false;
                player.visible = true;

                for (int i = 0; i < requiredKills / 3; i++)
                {
                    Archer[i].visible = true;
                    Grunt[i].visible = true;
                    Shield[i].visible = true;
                }
            }
            // Option 3: show the gameworld screen and all other aspects of the game
            if (!gameOver && !MainMenuVisible && !TutorialVisible)
            {

                player.rect.X = (int)player.position.X;
                player.rect.Y = (int)player.position.Y;
                hitbox.rect.X = (int)player.position.X;
                hitbox.rect.Y = (int)player.position.Y;
                int speed = 4;

                if (player.visible)
                {
                    //Set up how the player will move both with a controller and keywords, and the boundaries that confine its movement in game world

                    player.position.X += (currentGPState.ThumbSticks.Left.X) * speed;
                    player.position.Y -= (currentGPState.ThumbSticks.Left.Y) * speed;
                    hitbox.position.X += (currentGPState.ThumbSticks.Left.X) * speed;
                    hitbox.position.Y -= (currentGPState.ThumbSticks.Left.Y) * speed;
                    // The player's collision sphere uses the hitbox width as its radius, not the
                    // player sprite width.
                    player.bsphere = new BoundingSphere(player.position, hitbox.rect.Width / 2);
                    if (keyboardState.IsKeyDown(Keys.A)) player.position.X -= speed;
                    hitbox.position.X -= speed;
                    if (keyboardState.IsKeyDown(Keys.D)) player.position.X += speed;
                    hitbox.position.X += speed;
                    if (keyboardState.IsKeyDown(Keys.W)) player.position.Y -= speed;
                    hitbox.position.Y -= speed;
                    if (keyboardState.IsKeyDown(Keys.S)) player.position.Y += speed;
                    hitbox.position.Y -= speed;

                    // These clamps keep the player on the bridge, with a 150 pixel margin on each
                    // side of the 720 wide screen plus half the sprite width. Example: a sprite
                    // 100 wide can range in X from 201 to 519. In Y the range is 150 to 949.
                    if (player.position.X <= (player.rect.Width / 2) + 150) player.position.X = (player.rect.Width / 2) + 151;
                    if (player.position.X >= 720 - ((player.rect.Width / 2) + 150)) player.position.X = 720 - (player.rect.Width / 2) - 151;
                    if (player.position.Y <= 149) player.position.Y = 150;
                    if (player.position.Y >= 950) player.position.Y = 949;
                }

                for (int i = 0; i < requiredKills / 3; i++)
                {
                    //if the player presses the attack button or they attack via controller and their attack charge is at 100 percent they will be able to attack the enemies

                    if ((keyboardState.IsKeyDown(Keys.LeftShift) || currentGPState.Buttons.RightShoulder == ButtonState.Pressed) && player.AttackCharge == 100)
                    {
                        // The strike sphere is centred on the player when the strike starts.
                        // PlayerAttack then tests every enemy against it while the hitbox stays
                        // visible.
                        hitbox.bsphere = new BoundingSphere(player.position, hitbox.rect.Width / 2);
                        hitbox.visible = true;
                        player.visible = false;
                        player.firedtime = (float)gameTime.TotalGameTime.TotalSeconds;
                        player.lastfiredtime = (float)gameTime.TotalGameTime.TotalSeconds;
                    }

                    PlayerAttack();

                    // A strike lasts 1.5 seconds from firedtime. After that the player sprite
                    // returns.
                    if (gameTime.TotalGameTime.TotalSeconds - player.firedtime > 1.5)
                    {
                        hitbox.visible = false;
                        player.visible = true;
                    }

                    //if the archer is still visible in game world then it can move across screen horizontally
                    if (Archer[i].visible)
                    {
                        //sorts out the archers motion and sets them to repeatedly move left to right and then shoot an arrow in time with the player
                        Archer[i].position += Archer[i].velocity;
                        Archer[i].bsphere = new BoundingSphere(Archer[i].position, (Archer[i].rect.Width / 2)); ;
                        Archer[i].rect.X = (int)Archer[i].position.X;
                        Archer[i].rect.Y = (int)Archer[i].position.Y;
                        // Both bounce tests use the same 150 pixel bridge margin as the player
                        // clamp. Taking the absolute value forces the direction, so an archer past
                        // an edge cannot flip back and forth.
                        if (Archer[i].position.X + Archer[i].rect.Width / 2 >= 720 - ((Archer[i].rect.Width / 2) + 150))
                            Archer[i].velocity.X = -Math.Abs(Archer[i].velocity.X);
                        if (Archer[i].position.X - Archer[i].rect.Width / 2 <= (Archer[i].rect.Width / 2) + 150)
                            Archer[i].velocity.X = Math.Abs(Archer[i].velocity.X);
                        // An archer fires only when its X exactly equals the player's X. There is
                        // one shared arrow, so no archer can fire again within 1 second of the
                        // last shot.
                        if (Archer[i].position.X == player.position.X && (gameTime.TotalGameTime.TotalSeconds - arrow.lastfiredtime) > 1.0f)
                        {
                            arrow.visible = true;
                            arrow.rect.X = (int)Archer[i].position.X;
                            arrow.rect.Y = (int)Archer[i].position.Y;
                            arrow.firedtime = (float)gameTime.TotalGameTime.TotalSeconds;
                            arrow.lastfiredtime = (float)gameTime.TotalGameTime.TotalSeconds;
                            arrow.position = Archer[i].position;
                            // The arrow flies up the screen at 3 pixels a frame. It is hidden
                            // after 2 seconds or once it passes y -200, whichever comes first.
                            arrow.velocity = new Vector3(0.0f, -3.0f, 0.0f);
                        }
                    }
                    //if the grunt is visible then it will move towards the bottom of the screen
                    if (Grunt[i].visible)
                    {
                        //sorts out the grunts motion and sets them to move towards the bottom of the screen
                        Grunt[i].position += Grunt[i].velocity;
                        Grunt[i].bsphere = new BoundingSphere(Grunt[i].position, (Grunt[i].rect.Width / 2));
                        Grunt[i].rect.X = (int)Grunt[i].position.X;
                        Grunt[i].rect.Y = (int)Grunt[i].position.Y;
                        if (Grunt[i].position.X + Grunt[i].rect.Width / 2 >= 720 - ((Grunt[i].rect.Width / 2) + 150))
                            Grunt[i].velocity.X = -Math.Abs(Grunt[i].velocity.X);
                        // Grunts get an extra 0.2 upward twice per frame, on top of their
                        // velocity. On wave 1 that is 1.25 + 0.4 = 1.65 upward each frame.
                        Grunt[i].position.Y -= (0.2f);
                        if (Grunt[i].position.X - Grunt[i].rect.Width / 2 <= (Grunt[i].rect.Width / 2) + 150)
                            Grunt[i].velocity.X = Math.Abs(Grunt[i].velocity.X);
                        Grunt[i].position.Y -= (0.2f);
                        // A grunt whose top edge reaches y 150 ends the game, because the line has
                        // been broken.
                        if (Grunt[i].position.Y + Grunt[i].rect.Height / 2 <= 150)
                        {
                            gameOver = true;
                            displayscore = true;
                        }
                    }
                    // if the shield is visible it will move across the screen slowly
                    if (Shield[i].visible)
                    {
                        //sorts out the shields motion and sets them to move towards the bottom of the screen
                        Shield[i].position += Shield[i].velocity;
                        Shield[i].bsphere = new BoundingSphere(Shield[i].position, (Shield[i].rect.Width / 2)); ;
                        Shield[i].rect.X = (int)Shield[i].position.X;
                        Shield[i].rect.Y = (int)Shield[i].position.Y;
                        if (Shield[i].position.X + Shield[i].rect.Width / 2 >= 720 - ((Shield[i].rect.Width / 2) + 150))
                            Shield[i].velocity.X = -Math.Abs(Shield[i].velocity.X) / 2;
                        // Shields drift down 0.1 twice per frame, which offsets part of their
                        // upward velocity. On wave 1 the net movement is -1.125 + 0.2 = -0.925.
                        Shield[i].position.Y += (0.1f);
                        if (Shield[i].position.X - Shield[i].rect.Width / 2 <= (Shield[i].rect.Width / 2) + 150)
                            Shield[i].velocity.X = Math.Abs(Shield[i].velocity.X);
                        Shield[i].position.Y += (0.1f);
                        if (Shield[i].position.Y + Shield[i].rect.Height / 2 <= 150)
                        {
                            gameOver = true;
                            displayscore = true;
                        }
                    }

                    if (arrow.visible)
                    {
                        arrow.position += arrow.velocity;
                        arrow.rect.X = (int)arrow.position.X;
                        arrow.rect.Y = (int)arrow.position.Y;
                        arrow.bsphere = new BoundingSphere(arrow.position, (arrow.rect.Width / 2));
                    }
                    if (gameTime.TotalGameTime.TotalSeconds - arrow.firedtime > 2.0)
                    {
                        arrow.visible = false;
                    }
                    if (arrow.position.Y <= -200)
                    {
                        arrow.visible = false;
                    }
                    //allows the player and enemy to attack each other and for the player to loose health when attacked

                    if (player.visible && (gameTime.TotalGameTime.TotalSeconds - player.lastfiredtime > 3.0))
                    {
                        // Contact damage is applied at most every 0.5 seconds. Each grunt or
                        // shield touching the player costs 5 health. An arrow hit costs 1 and
                        // removes the arrow.
                        if (gameTime.TotalGameTime.TotalSeconds - player.lasthittime > 0.5)
                        {
                            EnemyAttack();
                            player.lasthittime = (float)gameTime.TotalGameTime.TotalSeconds;
                        }
                        if (arrow.visible)
                        {
                            if (arrow.bsphere.Intersects(player.bsphere))
                            {
                                player.health = player.health - 1;
                                arrow.visible = false;
                            }
                        }
                    }
                }
                    //attack bar on screen depletes as player attacks but returns by one percent every frame
                    if (player.AttackCharge < 100)
                    {
                        player.AttackCharge = player.AttackCharge + 1;
                    }

                    //depending on how many kills the user needs for the wave they move onto the next wave if it passes it's threshold.
                    //the banner then appears and also the enemy units get faster making it harderwith each level and the required kills go up by 3.


                    if (player.Kills == requiredKills)
                    {
                        banner.visible = true;
                        player.visible = false;
                        hitbox.visible = false;

                        // The timeron latch records the banner start time only once. The banner
                        // then stays up for about one second before the next wave is set up.
                        if (banner.timeron)
                        {
                            banner.lastfiredtime = (float)gameTime.TotalGameTime.TotalSeconds;
                            banner.timeron = false;
                        }

                        if (gameTime.TotalGameTime.TotalSeconds - banner.lastfiredtime > 1)
                        {
                            banner.timeron = true;
                            banner.visible = false;
                            player.visible = true;
                            // The next wave needs 3 more kills, which resizes every enemy loop to
                            // one more enemy of each type.
                            requiredKills = requiredKills + 3;
                            player.Kills = 0;
                            waveNumber = waveNumber + 1;
                            reset();
                        }
                    }

                // Bars use 3 pixels per percent, so 100 gives 300, matching the 300 pixel base
                // bars.
                HealthBar.rect.Width = player.health * 3;
                ChargeBar.rect.Width = player.AttackCharge * 3;


                // highScoreSwitch stops a second name prompt once the score has already been
                // entered for this game.
                if (player.health <= 0 && !highScoreSwitch)
                {
                    gameOver = true;
                    displayscore = true;
                }
            }
            else
            {
                // reset does not clear totalkills or the wave, so a restart must clear them here to
                // start the new score from zero at wave 1.
                if (currentGPState.Buttons.A == ButtonState.Pressed || keyboardState.IsKeyDown(Keys.Enter))
                {
                    requiredKills = 15;
                    waveNumber = 1;
                    reset();
                    player.totalkills = 0;
                }
            }
            //once game over the user is propted to enter a three character name which will then go into the highscore display, then the highscore is resorted 
            //so that if the user is top 10 their score is displayed

            if (displayscore)
            {
                // The input box blocks the game loop until it is closed. The three letter length
                // is only asked for, not checked.
                playerName = Interaction.InputBox("Please Enter a 3 Character Name", "", "");
                sortscores();
                scoreboard();
                displayscore = false;
                highScoreSwitch = true;
            }

                this.animatedSprite.Update(gameTime);
            
            base.Update(gameTime);
            Sboard.rect.X = (int)Sboard.position.X;
            Sboard.rect.Y = (int)Sboard.position.Y;


        }

        protected override void Draw(GameTime gameTime)
        {
            //Outputs all items within the game world to the screen
            GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin();

            if (MainMenuVisible == true)
            {
                spriteBatch.Draw(MainImage.image, bridge.rect, Color.White);
            }
            if (TutorialVisible == true)
            {
                spriteBatch.Draw(Tutorial.image, bridge.rect, Color.White);
            }

            if (MainMenuVisible == false && TutorialVisible == false)
            {
                this.animatedSprite.Draw(spriteBatch, new Vector2(452, 290));
                this.animatedSprite.Draw(spriteBatch, new Vector2(-150, 290));
                // The origin offsets shift the bridge and the UI panel into place without moving
                // their rects.
                spriteBatch.Draw(bridge.image, bridge.rect, null, Color.White, 0.0f, new Vector2(0.0f, 50.0f), SpriteEffects.None, 1.0f);
                spriteBatch.Draw(ui.image, ui.rect, null, Color.White, 0.0f, new Vector2(0.0f, 915.0f), SpriteEffects.None, 1.0f);
                spriteBatch.Draw(wall1.image, wall1.rect, null, Color.White, 0.0f, new Vector2(-469f, -115f), SpriteEffects.None, 0.0f);
                spriteBatch.Draw(wall2.image, wall2.rect, null, Color.White, 0.0f, new Vector2(0f, -115f), SpriteEffects.None, 0.0f);
                spriteBatch.Draw(HealthBase.image, HealthBase.rect, Color.White);
                spriteBatch.Draw(HealthBar.image, HealthBar.rect, Color.White);             
                spriteBatch.Draw(ChargeBase.image, ChargeBase.rect, Color.White);
                spriteBatch.Draw(ChargeBar.image, ChargeBar.rect, Color.White);
                spriteBatch.DrawString(mainFont, "Health: " + player.health.ToString() + "%", new Vector2(0, 10), Color.White);
                spriteBatch.DrawString(mainFont, "Score: " + (player.totalkills * 100).ToString(), new Vector2(420, 10), Color.White);
                spriteBatch.DrawString(mainFont, "Wave Number:" + waveNumber.ToString(), new Vector2(420, 50), Color.White);
                spriteBatch.DrawString(mainFont, "Attack: " + (player.AttackCharge).ToString() + "%", new Vector2(0, 50), Color.White);

                //outputs all of the enemies and player in their current state
                spriteBatch.Draw(player.image, player.rect, null, Color.White, 0.0f, player.origin, SpriteEffects.None, 0.0f);

                if (arrow.visible)
                {
                    spriteBatch.Draw(arrow.image, arrow.rect, null, Color.RoyalBlue, 0.0f, arrow.origin, SpriteEffects.None, 0.0f);
                }
                if (hitbox.visible)
                {
                    spriteBatch.Draw(hitbox.image, hitbox.rect, null, Color.RoyalBlue, 0.0f, hitbox.origin, SpriteEffects.None, 0.0f);
                }
                if (banner.visible)
                {
                    spriteBatch.Draw(banner.image, banner.rect, null, Color.White, 0.0f, banner.origin, SpriteEffects.None, 0.0f);
                }
                for (int i = 0; i < requiredKills / 3; i++)
                {
                    if (Archer[i].visible)
                    {
                        spriteBatch.Draw(Archer[i].image, Archer[i].rect, null, Archer[i].colour, 0.0f, Archer[i].origin, SpriteEffects.None, 0.0f);
                    }
                    if (Grunt[i].visible)
                    {
                        spriteBatch.Draw(Grunt[i].image, Grunt[i].rect, null, Grunt[i].colour, 0.0f, Grunt[i].origin, SpriteEffects.None, 0.0f);
                    }
                    if (Shield[i].visible)
                    {
                        spriteBatch.Draw(Shield[i].image, Shield[i].rect, null, Shield[i].colour, 0.0f, Shield[i].origin, SpriteEffects.None, 0.0f);
                    }
                }
                
            }
            // The game over screen is drawn after the game world, so it covers the world and shows
            // the sorted score text on the board.
            if (gameOver)
            {
                spriteBatch.Draw(gameOverImage.image, gameOverImage.rect, Color.White);
                spriteBatch.Draw(Sboard.image, Sboard.rect, Color.White);
                Vector2 pos = new Vector2(250, 550);
                spriteBatch.DrawString(mainFont, messagestring, pos, Color.White);

            }
            spriteBatch.End();
            base.Draw(gameTime);
        }
}
}
