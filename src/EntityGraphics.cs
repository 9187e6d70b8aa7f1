/*
 * Renders preview images of game entities and of the player by running the game's own drawing code
 * in a 6502 emulator and capturing what it writes to sprite memory. CreateBitmap starts a fresh
 * emulator from a saved level state, optionally places one entity through CreateEntity, then runs
 * frames until some sprite entries land in the visible range. It crops the visible entries to a
 * bounding box and draws them through the level's charset. GetEntitySprite and GetMarioSprite
 * cache each result, so the emulation runs at most once per entity ID and once for the player.
 * Each entity name applies to both IDs shown in its comment, N and N+256.
 */
using System.Linq;
using System.Drawing;

namespace CSMW_Editor
{
    static class EntityGraphics
    {
        #region Lookup Table and Names

        /// <summary>
        /// Per-ID cache filled lazily by GetEntitySprite; entries start as default structs whose
        /// null bitmap makes IsEmpty true.
        /// </summary>
        static Sprite[] spriteLut = new Sprite[256];

        /// <summary>
        /// Mapping of an entity ID to a description of the entity.
        /// </summary>
        public static readonly string[] entityName = new string[256]
        {
            /* 0/256 */ "Nothing",
            /* 1/257 */ "Yoshi in a block",
            /* 2/258 */ "P-Switch",
            /* 3/259 */ "Spring",
            /* 4/260 */ "Empty koopa troopa shell",
            /* 5/261 */ "1up",
            /* 6/262 */ "Small fireball ►",
            /* 7/263 */ "Small fireball ►",
            /* 8/264 */ "Lava bubble ►",
            /* 9/265 */ "Lava bubble ►►▼",
            /* 10/266 */ "Lava bubble ►►▲",
            /* 11/267 */ "Mushroom in a block",
            /* 12/268 */ "Fire flower in a block",
            /* 13/269 */ "Feather in a block",
            /* 14/270 */ "Star in a block",
            /* 15/271 */ "Poof!",
            /* 16/272 */ "Koopa troopa",
            /* 17/273 */ "Koopa troopa",
            /* 18/274 */ "Beach koopa",
            /* 19/275 */ "Beach koopa",
            /* 20/276 */ "Koopa paratroopa",
            /* 21/277 */ "Koopa paratroopa",
            /* 22/278 */ "Rex",
            /* 23/279 */ "Rex",
            /* 24/280 */ "Rex (small)",
            /* 25/281 */ "Rex (small)",
            /* 26/282 */ "Jumpin' piranha plant",
            /* 27/283 */ "Jumpin' piranha plant",
            /* 28/284 */ "???",
            /* 29/285 */ "???",
            /* 30/286 */ "Super koopa (drop feather)",
            /* 31/287 */ "Super koopa (drop feather)",
            /* 32/288 */ "Super koopa",
            /* 33/289 */ "Super koopa",
            /* 34/290 */ "Super koopa (flying)",
            /* 35/291 */ "Super koopa (flying)",
            /* 36/292 */ "Volcano lotus",
            /* 37/293 */ "Volcano lotus",
            /* 38/294 */ "Fire 0 from Volcano lotus",
            /* 39/295 */ "Fire 0 from Volcano lotus",
            /* 40/296 */ "Fire 1 from Volcano lotus",
            /* 41/297 */ "Fire 1 from Volcano lotus",
            /* 42/298 */ "Fire 2 from Volcano lotus",
            /* 43/299 */ "Fire 2 from Volcano lotus",
            /* 44/300 */ "Fire 3 from Volcano lotus",
            /* 45/301 */ "Fire 3 from Volcano lotus",
            /* 46/302 */ "Swooper",
            /* 47/303 */ "Swooper", 
            /* 48/304 */ "Blurp (left-right)",
            /* 49/305 */ "Blurp (left-right)",
            /* 50/306 */ "Blurp (up-down)",
            /* 51/307 */ "Blurp (up-down)",
            /* 52/308 */ "Blurp (left)",
            /* 53/309 */ "Blurp (left)",
            /* 54/310 */ "Koopa troopa",
            /* 55/311 */ "Koopa troopa",
            /* 56/312 */ "Rolling koopa troopa shell",
            /* 57/313 */ "Mushroom from ground",
            /* 58/314 */ "Mechakoopa",
            /* 59/315 */ "Mechakoopa",
            /* 60/316 */ "Mechakoopa (hurt)",
            /* 61/317 */ "Mechakoopa (hurt)",
            /* 62/318 */ "Mechakoopa (hurt)",
            /* 63/319 */ "Mechakoopa (hurt)",
            /* 64/320 */ "Mechakoopa (hurt)",
            /* 65/321 */ "Mechakoopa (hurt)",
            /* 66/322 */ "Buzzy beetle",
            /* 67/323 */ "Buzzy beetle",
            /* 68/324 */ "Buzzy beetle (shell)",
            /* 69/325 */ "Buzzy beetle (shell)",
            /* 70/326 */ "Rolling buzzy bettle shell",
            /* 71/327 */ "Rolling buzzy bettle shell",
            /* 72/328 */ "3 lava bubbles",
            /* 73/329 */ "1up in a block",
            /* 74/330 */ "Spike top",
            /* 75/331 */ "Spike top",
            /* 76/332 */ "Finish line",
            /* 77/333 */ "Finish line",
            /* 78/334 */ "Climbing koopa (left-right)",
            /* 79/335 */ "Climbing koopa (left-right)",
            /* 80/336 */ "Climbing koopa (up-down)",
            /* 81/337 */ "Climbing koopa (up-down)",
            /* 82/338 */ "Blurp (???)",
            /* 83/339 */ "Blurp (???)",
            /* 84/340 */ "Moving 6x platform (direction based on coords?)",
            /* 85/341 */ "Moving 6x platform (direction based on coords?)",
            /* 86/342 */ "Moving 5x platform (direction based on coords?)",
            /* 87/343 */ "Moving 6x platform (direction based on coords?)",
            /* 88/344 */ "Koopa paratroopa (hover patrol)",
            /* 89/345 */ "Koopa paratroopa (hover patrol)",
            /* 90/346 */ "Chainsaw up (May crash the game)",
            /* 91/347 */ "Chainsaw up (May crash the game)",
            /* 92/348 */ "Moving rope (May crash the game)",
            /* 93/349 */ "Moving rope (May crash the game)",
            /* 94/350 */ "Moving rope (May crash the game)",
            /* 95/351 */ "Moving rope (May crash the game)",
            /* 96/352 */ "Chainsaw down (May crash the game)",
            /* 97/353 */ "Chainsaw down (May crash the game)",
            /* 98/354 */ "Chainsaw up (May crash the game)",
            /* 99/355 */ "Chainsaw up (May crash the game)",
            /* 100/356 */ "Lava bubble ◄▼",
            /* 101/357 */ "Lava bubble ◄▼",
            /* 102/358 */ "???",
            /* 103/359 */ "???",
            /* 104/360 */ "???",
            /* 105/361 */ "???",
            /* 106/362 */ "P-Switch in a block",
            /* 107/363 */ "Mushroom standing",
            /* 108/364 */ "Vines in a block",
            /* 109/365 */ "Vines in a block",
            /* 110/366 */ "Beach koopa",
            /* 111/367 */ "Beach koopa",
            /* 112/368 */ "Morton koopa",
            /* 113/369 */ "Lava bubble ◄▼",
            /* 114/370 */ "Crash the game",
            /* 115/371 */ "Crash the game",
            /* 116/372 */ "Checkpoint",
            /* 117/373 */ "Crash the game",
            /* 118/374 */ "On/Off switch",
            /* 119/375 */ "Reznor",
            /* 120/376 */ "Reznor's fireball",
            /* 121/377 */ "Fuzzy",
            /* 122/378 */ "Beach koopa sliding",
            /* 123/379 */ "Beach koopa sliding",
            /* 124/380 */ "Invisible exit",
            /* 125/381 */ "Sprites to the left are behind BG",
            /* 126/382 */ "Urchin",
            /* 127/383 */ "Urchin",
            /* 128/384 */ "Bullet bill",
            /* 129/385 */ "Bullet bill",
            /* 130/386 */ "Eerie",
            /* 131/387 */ "Eerie",
            /* 132/388 */ "Thwomp",
            /* 133/389 */ "Thwomp",
            /* 134/390 */ "Urchin",
            /* 135/391 */ "Urchin",
            /* 136/392 */ "Ninji",
            /* 137/393 */ "Ninji",
            /* 138/394 */ "Fish bone",
            /* 139/395 */ "Fish bone",
            /* 140/396 */ "Ball 'n' chain",
            /* 141/397 */ "Ball 'n' chain",
            /* 142/398 */ "Crash the game",
            /* 143/399 */ "Crash the game",
            /* 144/400 */ "Fuzzy",
            /* 145/401 */ "Fuzzy",
            /* 146/402 */ "Urchin (left-right)",
            /* 147/403 */ "Urchin (left-right)",
            /* 148/404 */ "Goomba",
            /* 149/405 */ "Goomba",
            /* 150/406 */ "Goomba (upside down)",
            /* 151/407 */ "Goomba (upside down)",
            /* 152/408 */ "Para-goomba",
            /* 153/409 */ "Para-goomba",
            /* 154/410 */ "Spiny",
            /* 155/411 */ "Spiny",
            /* 156/412 */ "Lava bubble",
            /* 157/413 */ "Lava bubble",
            /* 158/414 */ "Lava bubble (bouncing diagonally)",
            /* 159/415 */ "Lava bubble (bouncing diagonally)",
            /* 160/416 */ "Flying goomba",
            /* 161/417 */ "Flying goomba",
            /* 162/418 */ "Dry bones (throwing bones)",
            /* 163/419 */ "Dry bones (throwing bones)",
            /* 164/420 */ "Dry bones",
            /* 165/421 */ "Dry bones",
            /* 166/422 */ "Thrown bone",
            /* 167/423 */ "Thrown bone",
            /* 168/424 */ "Dry bones (throwing bones)",
            /* 169/425 */ "Dry bones (throwing bones)",
            /* 170/426 */ "Dry bones",
            /* 171/427 */ "Dry bones",
            /* 172/428 */ "Bony beetle",
            /* 173/429 */ "Bony beetle",
            /* 174/430 */ "Bony beetle",
            /* 175/431 */ "Bony beetle",
            /* 176/432 */ "Flying square?",
            /* 177/433 */ "Flying square?",
            /* 178/434 */ "Bouncing glitch?",
            /* 179/435 */ "Bouncing glitch?",
            /* 180/436 */ "Bouncing big square?",
            /* 181/437 */ "Bouncing big square?",
            /* 182/438 */ "Nothing?",
            /* 183/439 */ "Nothing?", 
            /* 184/440 */ "Walk to this object and exit level",
            /* 185/441 */ "???",
            /* 186/442 */ "Black smoke following Mario?",
            /* 187/443 */ "Black smoke following Mario?",
            /* 188/444 */ "Black smoke",
            /* 189/445 */ "???",
            /* 190/446 */ "???",
            /* 191/447 */ "Bouncing mushroom",
            /* 192/448 */ "Chargin' chuck",
            /* 193/449 */ "Chargin' chuck",
            /* 194/450 */ "Chargin' chuck",
            /* 195/451 */ "Chargin' chuck",
            /* 196/452 */ "Chargin' chuck (hurt)",
            /* 197/453 */ "Chargin' chuck (hurt)",
            /* 198/454 */ "Chargin' chuck",
            /* 199/455 */ "Chargin' chuck",
            /* 200/456 */ "Chargin' chuck",
            /* 201/457 */ "Chargin' chuck",
            /* 202/458 */ "Chargin' chuck (hurt)",
            /* 203/459 */ "Chargin' chuck (hurt)",
            /* 204/460 */ "Chargin' chuck",
            /* 205/461 */ "Chargin' chuck",
            /* 206/462 */ "Chargin' chuck",
            /* 207/463 */ "Chargin' chuck",
            /* 208/464 */ "Confused chuck",
            /* 209/465 */ "Confused chuck",
            /* 210/466 */ "Passin' chuck",
            /* 211/467 */ "Passin' chuck",
            /* 212/468 */ "Diggin' chuck",
            /* 213/469 */ "Diggin' chuck",
            /* 214/470 */ "???",
            /* 215/471 */ "???",
            /* 216/472 */ "Boo buddy swarm",
            /* 217/473 */ "Boo buddy swarm",
            /* 218/474 */ "Boo buddy",
            /* 219/475 */ "Boo buddy",
            /* 220/476 */ "Boo buddy (patrol)",
            /* 221/477 */ "Boo buddy (patrol)",
            /* 222/478 */ "Boo buddy (patrol)",
            /* 223/479 */ "Boo buddy (patrol)",
            /* 224/480 */ "Bowser",
            /* 225/481 */ "???",
            /* 226/482 */ "Spike up",
            /* 227/483 */ "Spike up",
            /* 228/484 */ "Dino rhino",
            /* 229/485 */ "Dino rhino",
            /* 230/486 */ "Dino rhino (small)",
            /* 231/487 */ "Dino rhino (small)",
            /* 232/488 */ "1up picked up",
            /* 233/489 */ "Coin get",
            /* 234/490 */ "Correct guessing block",
            /* 235/491 */ "Correct guessing block",
            /* 236/492 */ "Incorrect guessing block",
            /* 237/493 */ "Incorrect guessing block",
            /* 238/494 */ "Correct guessing block",
            /* 239/495 */ "???",
            /* 240/496 */ "???",
            /* 241/497 */ "???",
            /* 242/498 */ "Sprites above are behind BG",
            /* 243/499 */ "Sprites below are behind BG",
            /* 244/500 */ "Bonus pipe",
            /* 245/501 */ "Exit pipe",
            /* 246/502 */ "Spike up",
            /* 247/503 */ "Spike up",
            /* 248/504 */ "Spike down",
            /* 249/505 */ "Spike down",
            /* 250/506 */ "Koopa paratroopa (up-down)",
            /* 251/507 */ "Koopa paratroopa (up-down)",
            /* 252/508 */ "Count-down platform 1",
            /* 253/509 */ "Count-down platform 1",
            /* 254/510 */ "Count-down platform 4",
            /* 255/511 */ "Count-down platform 4",
        };

        #endregion

        #region GetEntitySprite/GetMarioSprite

        /// <summary>
        /// Pairs a drawn image with its placement rectangle, which CreateBitmap returns offset by
        /// (-128, -128) from the emulated screen position.
        /// </summary>
        public struct Sprite
        {
            /// <summary>
            /// Position relative to the (128, 128) reference point, with a size that covers every
            /// visible 8x8 tile.
            /// </summary>
            public Rectangle rect;
            public Bitmap bmp;

            public Sprite(Rectangle rect, Bitmap bmp)
            {
                this.rect = rect;
                this.bmp = bmp;
            }

            /// <summary>
            /// A default Sprite has a null bitmap, and CreateBitmap always returns a non-null one,
            /// so this separates "not built yet" from "built".
            /// </summary>
            public bool IsEmpty { get { return bmp == null; } }
        }

        /// <summary>
        /// Returns the cached sprite when there is one. Otherwise it emulates the entity once and
        /// stores the result, so later calls with any Level get the sprite built from the level
        /// passed on the first call.
        /// </summary>
        public static Sprite GetEntitySprite(Level level, int entityID)
        {
            if (spriteLut[entityID].IsEmpty) {
                // The ID is masked to 0..255 before emulation, so IDs N and N+256 produce the same
                // image, matching the paired names in entityName.
                spriteLut[entityID] = CreateBitmap(level, entityID & 255);
            }
            return spriteLut[entityID];
        }

        /// <summary>
        /// Cached player sprite, kept apart from spriteLut because the player uses the ID -1, which
        /// cannot index the table.
        /// </summary>
        static Sprite marioSprite;

        public static Sprite GetMarioSprite(Level level)
        {
            // Built once, on the first call, from that call's level; later calls ignore their
            // level argument.
            if (marioSprite.IsEmpty) {
                marioSprite = CreateBitmap(level, -1);
            }
            return marioSprite;
        }

        #endregion

        #region CreateBitmap

        /// <summary>
        /// Creates a sprite from an entity. The sprite is the sprite that is displayed in the SMW level editor.
        /// </summary>
        static Sprite CreateBitmap(Level level, int entityID)
        {
            // Each call builds a new emulator, so RAM changes from one entity's emulation cannot
            // affect another's.
            var exec = new Exec6502(level.reader);
            var ram = exec.ram;
            // I don't want to set up SMW's from-scratch graphics calculations.
            // Instead, I'll create and load the first level's initial state and use that.
            SavedState.LoadRegular(exec.ram);
            // The uint cast turns negative IDs into large values, so only 0..255 place an entity;
            // -1 falls through to the player branch. The entity goes in after the saved state is
            // loaded, because loading the state afterwards would overwrite it.
            if ((uint)entityID < 256) {
                // Make sure the entity ID is low enough to place something.
                CreateEntity(exec, entityID, 128, 384);
            }
            else if (entityID == -1) {
                // For the player, no entity is created; the value 128 is written straight into RAM
                // bytes 11 and 13.
                exec.Write8(11, 128);
                exec.Write8(13, 128);
            }

            // Caps emulation at 120 frames; if no sprite entry ever becomes visible, the loop ends
            // with no box found.
            int maximumIterations = 120;
            var min = new Point();
            var max = new Point();
            for (int i = 0; i < maximumIterations; i++) {
                // Emulate a frame using SMW's spritemap writing routine
                exec.romBank[3] = 0xFF;
                // The program counter is reset at the start of every frame, so each iteration runs
                // the routine at 0xED14 from its entry point, with ROM bank slot 3 set just
                // before.
                exec.r_PC = 0xED14;
                // 200000 is only a budget for Execute; the frame's results are read back from RAM
                // afterwards.
                exec.Execute(200000);

                // Now find the bounding box of the sprite(s) we just emulated.
                min = new Point(256, 256);
                // The sentinels (256, 256) and (0, 0) make min.X > max.X stay true until at least
                // one visible entry is found.
                max = new Point(0, 0);
                // Walks 64 four-byte entries at 0x200..0x2FF. Byte 0 is Y, byte 1 the tile, byte 2
                // the attributes and byte 3 X.
                for (int sp = 0; sp < 256; sp += 4) {
                    int y = ram[0x200 + sp];
                    int x = ram[0x203 + sp];
                    // Entries with Y above 232 or X of 64 or less are left out. The drawing loop
                    // below uses the same test, so every tile it draws falls inside the box.
                    if ((y > 232) || (x <= 64)) {
                        // The sprite is offscreen. It hasn't been rendered yet.
                        continue;
                    }
                    if (min.Y > y) min.Y = y;
                    if (max.Y < y) max.Y = y;
                    if (min.X > x) min.X = x;
                    if (max.X < x) max.X = x;
                }
                // Palettes and character banks are reloaded from RAM every frame, so after the
                // loop they match the frame whose entries are drawn.
                level.charset.SetSpritePalettes(ram, 949);
                level.charset.SetSpriteChrBanks(ram, 965);
                // Stops at the first frame with any visible entry; RAM is left as that frame wrote
                // it and is drawn below.
                if (min.X <= max.X) break;
            }
            // Min and max are tile top-left corners, so 8 is added to cover the last tile. Entries
            // at (120, 100) and (128, 108) give a box at (120, 100) of size 16x16.
            var rect = new Rectangle(min, new Size(max.X - min.X + 8, max.Y - min.Y + 8));
            // If no visible entry was found, a blank 8x8 bitmap is returned; the drawing loop then
            // skips every entry.
            var bitmap = (min.X > max.X) ? new Bitmap(8, 8) : new Bitmap(rect.Width, rect.Height);

            // Second pass over the same 64 entries, drawing each visible tile at its offset from
            // the box's top-left corner.
            for (int sp = 0; sp < 256; sp += 4) {
                int y = ram[0x200 + sp];
                int x = ram[0x203 + sp];
                if ((y > 232) || (x <= 64)) {
                    // The sprite is offscreen. It hasn't been rendered yet.
                    continue;
                }
                // The tile index gets 0x100 added before being passed to DrawSpriteTile.
                int tile = ram[0x201 + sp];
                var at = ram[0x202 + sp];
                // The low two attribute bits pick one of four palettes, raised into 4..7 by OR 4
                // and scaled by 4. Bits 6 and 7 go in as the two flag arguments. For at = 0x42
                // this gives (2 | 4) * 4 = 24, with the first flag true and the second false.
                level.charset.DrawSpriteTile(bitmap, x - rect.X, y - rect.Y, tile + 0x100, (byte)((at & 3 | 4) * 4), (at & 0x40) != 0, (at & 0x80) != 0);
            }
            // Moves the rectangle relative to (128, 128): a box at (120, 100) becomes (-8, -28),
            // with its size unchanged.
            rect.X -= 128;
            rect.Y -= 128;
            return new Sprite(rect, bitmap);
        }

        /// <summary>
        /// Creates an entity in a given <see cref="Exec6502"/> for emulation. The created
        /// entity is in RAM slot 0.
        /// </summary>
        /// <param name="x">Subpixel</param>
        /// <param name="y">Subpixel</param>
        /// <remarks>
        /// This blatantly assumes vanilla SMW. This is also the section of code with the most
        /// assumptions about SMW's 6502 code.
        /// </remarks>
        static void CreateEntity(Exec6502 exec, int entityID, int x, int y)
        {
            // The slot is fixed at 0. This is also why the count update at the end can read 0xA3
            // and write 0xA3 + slot and still use the same address.
            int slot = 0;
            // Written into the slot's status byte before the routine below runs.
            int status = 3;
            exec.Write8(0x58C + slot, status); // sprite status
            exec.Write8(0x500 + slot, entityID); // sprite number
            // Reads a per-ID byte from the ROM table at 0x7A728, keeping its low seven bits.
            exec.Write8(0x578 + slot, exec.reader.Read8(0x7A728 + entityID) & 0x7f); // extra properties
            // Positions are split into low and high bytes. CreateBitmap passes y = 384, so the
            // high byte is 384 >> 8 = 1, and x = 128 gives a high byte of 0.
            exec.Write8(0x53C + slot, y); // Y position, low byte
            exec.Write8(0x550 + slot, y >> 8); // Y position, high byte
            exec.Write8(0x514 + slot, x); // X position, low byte
            exec.Write8(0x528 + slot, x >> 8); // X position, high byte
            // Zeroes four more per-slot fields, so values from the saved state do not carry over
            // into the new entity.
            exec.Write8(0x564 + slot, 0);
            exec.Write8(0x641 + slot, 0);
            exec.Write8(0x655 + slot, 0);
            exec.Write8(0x669 + slot, 0);
            // Selects ROM bank 0x3D for slot 1 and runs the routine at 0xA705 for up to 5000,
            // after the slot fields above are written.
            exec.romBank[1] = 0x3D;
            exec.r_PC = 0xA705;
            exec.Execute(5000);
            // Incremented only after the routine runs; that routine runs against the count the
            // saved state left behind.
            exec.Write8(0xA3 + slot, exec.Read8(0xA3) + 1); // Add to the number of sprites present
        }

        #endregion
    }
}
