/*
 * Turns key input on the dirigible screen into changes to installed components, crafting and
 * inventory, across three sub-views cycled by v through GameState.dirigibleView. View 1 shows the
 * component grid or, while GameState.craftingMenu is set, a crafting list, and view 2 shows the
 * 16-slot inventory; view 0 has no view-specific keys. Components move between inventory and the
 * GameState.components slots through InstallComponent and UninstallComponent, crafting consumes
 * and yields inventory items, and dropping places an item on the map under the marker. Every
 * change goes to shared GameState fields, with feedback through the beeper and ProgramUtil
 * messages. ProcessGeneral runs after the view handler each frame.
 */
namespace Game
{
   internal class DirigibleProcessor
   {
      private Beeper beeper;
      private Input input;

      public DirigibleProcessor( Input input, Beeper beeper )
      {
         this.input = input;
         this.beeper = beeper;
      }

      public void Process()
      {
         // The component grid and the crafting list share view 1, and a non-null craftingMenu
         // decides which one gets the keys. A menu opened in ProcessComponents therefore takes
         // input from the next frame, so the same c press does not also close it.
         switch ( GameState.dirigibleView )
         {
            case 1:
               if ( GameState.craftingMenu == null )
               {
                  ProcessComponents();
               }
               else
               {
                  ProcessCraftingMenu();
               }
               break;
            case 2:
               ProcessInventory();
               break;
            case 0:
               break;
         }

         ProcessGeneral();
      }

      private void ProcessComponents()
      {
         // Markers form a grid three slots wide. Up subtracts a row of 3 and is refused with an
         // error beep in the top row: marker 4 (row 1, column 1) moves to 1, while marker 2 stays
         // put.
         if ( input.upKey )
         {
            if ( GameState.componentMarker >= 3 )
            {
               beeper.BeepMessage();
               GameState.componentMarker -= 3;
            }
            else
            {
               beeper.BeepError();
            }
         }

         if ( input.downKey )
         {
            // Rows 0 to 2 move down a row, so the grid allows up to four rows before the slot clamp
            // below.
            if ( GameState.componentMarker < 9 )
            {
               beeper.BeepMessage();
               GameState.componentMarker += 3;
            }
            else
            {
               beeper.BeepError();
            }
         }

         // The column is marker % 3, so left is refused in column 0 and right in column 2, and the
         // marker never wraps into a neighbouring row.
         if ( input.leftKey )
         {
            if ( GameState.componentMarker % 3 > 0 )
            {
               beeper.BeepMessage();
               GameState.componentMarker--;
            }
            else
            {
               beeper.BeepError();
            }
         }

         if ( input.rightKey )
         {
            if ( GameState.componentMarker % 3 < 2 )
            {
               beeper.BeepMessage();
               GameState.componentMarker++;
            }
            else
            {
               beeper.BeepError();
            }
         }

         // A move that passes the grid checks can still land past the blimp's slots, so the marker
         // is pulled back to the last slot. With 6 slots, pressing down from 4 gives 7, which is
         // then clamped to 5.
         byte totalSlotsForBlimp = GameUtil.GetSlotCountForBlimp( GameState.playerBlimp );
         if ( GameState.componentMarker >= totalSlotsForBlimp )
         {
            GameState.componentMarker = (byte) ( totalSlotsForBlimp - 1 );
         }

         // Only component types 5 and 6 open a crafting menu, each starting at its first entry;
         // other installed components ignore c and space.
         if ( input.cKey || input.spaceKey )
         {
            if ( GameState.components[ GameState.componentMarker ] == 5 )
            {
               GameState.craftingOption = 0;
               GameState.craftingMenu = Constant.SAW_CRAFTING_MENU;
            }
            else if ( GameState.components[ GameState.componentMarker ] == 6 )
            {
               GameState.craftingOption = 0;
               GameState.craftingMenu = Constant.FURNACE_CRAFTING_MENU;
            }
         }

         // U acts on the marker after the clamp above, so it targets a slot within the blimp's
         // slot count.
         if ( input.uKey )
         {
            UninstallComponent( GameState.componentMarker );
         }
      }

      /// <summary>
      /// craftingMenu is a list of templates indexed by craftingOption, and up and down wrap: with
      /// 4 entries, down from 3 gives 0 and up from 0 gives 3. Space crafts the highlighted entry,
      /// and c or l clears the menu, which returns view 1 to the component grid.
      /// </summary>
      private void ProcessCraftingMenu()
      {
         if ( input.downKey )
         {
            if ( GameState.craftingOption < GameState.craftingMenu.GetLength( 0 ) - 1 )
            {
               GameState.craftingOption++;
            }
            else
            {
               GameState.craftingOption = 0;
            }
         }

         if ( input.upKey )
         {
            if ( GameState.craftingOption > 0 )
            {
               GameState.craftingOption--;
            }
            else
            {
               GameState.craftingOption = (short) ( GameState.craftingMenu.GetLength( 0 ) - 1 );
            }
         }

         if ( input.spaceKey )
         {
            Craft( GameState.craftingMenu[ GameState.craftingOption ] );
         }

         if ( input.cKey || input.lKey )
         {
            GameState.craftingMenu = null;
         }
      }

      /// <summary>
      /// Each row of resources holds an item type in column 0 and a required count in column 1.
      /// Every row is checked before any are taken, so a shortfall removes nothing: needing 3 of
      /// one item and 2 of another while holding 3 and 1 gives the resource warning and leaves the
      /// inventory as it was. On success, the result is given in craftingTemplate.quantity and
      /// reported as its name followed by x and the count.
      /// </summary>
      private void Craft( CraftingTemplate craftingTemplate )
      {
         // Allow unlimited resources in dev mode.

         if ( !ProgramState.devMode )
         {
            for ( int i = 0; i < craftingTemplate.resources.GetLength( 0 ); i++ )
            {
               int invRes = InventoryUtil.GetAmount( GameState.inventory, craftingTemplate.resources[ i, 0 ] );
               int recRes = craftingTemplate.resources[ i, 1 ];

               if ( invRes < recRes )
               {
                  beeper.BeepError();
                  ProgramUtil.SetWarning( ProgramState.text.GetText( "warnResources" ) );
                  return;
               }
            }
         }

         // Take resources from inventory

         if ( !ProgramState.devMode )
         {
            for ( int i = 0; i < craftingTemplate.resources.GetLength( 0 ); i++ )
            {
               InventoryUtil.Take( GameState.inventory, craftingTemplate.resources[ i, 0 ], craftingTemplate.resources[ i, 1 ] );
            }
         }

         // Give results to inventory

         beeper.BeepAcknowledge();
         InventoryUtil.Give( GameState.inventory, craftingTemplate.result, craftingTemplate.quantity );
         ProgramUtil.SetMessage( ProgramState.text.GetText( "crafted" ) + ProgramState.text.GetOnTileName( craftingTemplate.result ) + " x" + craftingTemplate.quantity );
      }

      /// <summary>
      /// Slot value 0 means empty and is refused with a warning. Otherwise the slot is emptied
      /// before the item is handed back, so the component leaves the blimp once and returns as one
      /// inventory item of the type GameUtil.GetItemFromComponent maps it to.
      /// </summary>
      private void UninstallComponent( byte slot )
      {
         byte component = GameState.components[ slot ];

         if ( component <= 0 )
         {
            beeper.BeepError();
            ProgramUtil.SetWarning( ProgramState.text.GetText( "warnNothingToUninstall" ) );
            return;
         }

         beeper.BeepAcknowledge();
         short item = GameUtil.GetItemFromComponent( component );
         GameState.components[ slot ] = 0;
         InventoryUtil.Give( GameState.inventory, item );
         ProgramUtil.SetMessage( ProgramState.text.GetComponentName( component ) + ProgramState.text.GetText( "uninstalled" ) );
      }

      private void ProcessInventory()
      {
         // The inventory slot wraps within 0 to 15 in both directions, so up from 0 gives 15 and
         // down from 15 gives 0.
         if ( input.upKey )
         {
            beeper.BeepMessage();
            GameState.currentInventorySlot--;
            if ( GameState.currentInventorySlot < 0 )
            {
               GameState.currentInventorySlot = 15;
            }
         }

         if ( input.downKey )
         {
            beeper.BeepMessage();
            GameState.currentInventorySlot++;
            if ( GameState.currentInventorySlot >= 16 )
            {
               GameState.currentInventorySlot = 0;
            }
         }

         if ( input.rKey )
         {
            // The marker is held in screen coordinates centred on the player, so the map tile is
            // the player position plus the marker's offset from mid-screen. With playerX 100,
            // markerX 12 and midScreenX 10, the drop lands on x 102.
            int mapX = GameState.playerX + GameState.markerX - ProgramState.midScreenX;
            int mapZ = GameState.playerZ + GameState.markerZ - ProgramState.midScreenY;

            DropCurrentItem( mapX, mapZ );
         }

         // Install is only attempted for a component item that has a positive count in the
         // selected slot.
         short itemType = GameState.inventory[ GameState.currentInventorySlot, 0 ];
         if ( input.iKey && GameUtil.TileTypeIsComponent( itemType ) && GameState.inventory[ GameState.currentInventorySlot, 1 ] > 0 )
         {
            InstallComponent( itemType );
         }
      }

      /// <summary>
      /// The component goes into the first empty slot below the blimp's slot count, and the loop's
      /// break leaves freeSlot at that index. The item is taken from the inventory only after a
      /// slot is found, so an invalid item or full slots leave the inventory unchanged.
      /// </summary>
      private void InstallComponent( short itemType )
      {
         byte component = GameUtil.GetComponentFromItem( itemType );

         if ( component == 0 )
         {
            beeper.BeepError();
            ProgramUtil.SetWarning( ProgramState.text.GetText( "warnInvalidComponent" ) );
            return;
         }

         int totalSlotsForBlimp = GameUtil.GetSlotCountForBlimp( GameState.playerBlimp );

         // Find the first free slot

         byte freeSlot;
         bool freeSlotFound = false;
         
         for ( freeSlot = 0; freeSlot < totalSlotsForBlimp; freeSlot++ )
         {
            if ( GameState.components[ freeSlot ] == 0 )
            {
               freeSlotFound = true;
               break;
            }
         }

         if ( !freeSlotFound )
         {
            beeper.BeepError();
            ProgramUtil.SetWarning( ProgramState.text.GetText( "warnSlotsFull" ) );
            return;
         }

         InventoryUtil.Take( GameState.inventory, itemType );
         beeper.BeepAcknowledge();
         GameState.components[ freeSlot ] = component;
         ProgramUtil.SetMessage( ProgramState.text.GetComponentName( component ) + ProgramState.text.GetText( "installed" ) );
      }
        
      private void ProcessGeneral()
      {
         // V cycles the sub-view through 0, 1 and 2, then back to 0.
         if ( input.vKey )
         {
            beeper.BeepAcknowledge();
            if ( GameState.dirigibleView < 2 )
            {
               GameState.dirigibleView++;
            }
            else
            {
               GameState.dirigibleView = 0;
            }
         }

         if ( input.oKey || input.eKey )
         {
            beeper.BeepAcknowledge();
            GameUtil.SetPerspective( 1 );
         }

         if ( input.pKey )
         {
            beeper.BeepAcknowledge();
            GameUtil.SetPerspective( 4 );
         }
      }

      /// <summary>
      /// On tiles 1, 2 and 10 the item is reported as sunk and on tile 7 as burned, and none of
      /// these puts it in onMap. Items 53 and 54 also change ground tile 1 to 2 and tile 2 to 5.
      /// Any other tile stores the item in onMap. Whenever both checks pass, exactly one item
      /// leaves the inventory.
      /// </summary>
      private void DropCurrentItem( int x, int z )
      {
         short currentItem = GameState.inventory[ GameState.currentInventorySlot, 0 ];
         if ( currentItem == 0 || GameState.inventory[ GameState.currentInventorySlot, 1 ] <= 0 )
         {
            beeper.BeepError();
            ProgramUtil.SetWarning( ProgramState.text.GetText( "warnNothingToDrop" ) );
            return;
         }

         // If there's even the tiniest amount of anything on the tile, can't drop anything.

         if ( GameState.onMap[ x, z ] != 0 )
         {
            beeper.BeepError();
            ProgramUtil.SetWarning( ProgramState.text.GetText( "warnGroundNotClear" ) );
            return;
         }

         short tile = GameState.groundMap[ x, z ];
         switch ( tile )
         {
            case 1:
               ProgramUtil.SetMessage( ProgramState.text.GetOnTileName( currentItem ) + ProgramState.text.GetText( "sank" ) );
               if ( currentItem == 53 || currentItem == 54 )
               {
                  GameState.groundMap[ x, z ] = 2;
               }
               break;

            case 2:
               ProgramUtil.SetMessage( ProgramState.text.GetOnTileName( currentItem ) + ProgramState.text.GetText( "sank" ) );
               if ( currentItem == 53 || currentItem == 54 )
               {
                  GameState.groundMap[ x, z ] = 5;
               }
               break;

            case 10:
               ProgramUtil.SetMessage( ProgramState.text.GetOnTileName( currentItem ) + ProgramState.text.GetText( "sank" ) );
               break;

            case 7:
               ProgramUtil.SetMessage( ProgramState.text.GetOnTileName( currentItem ) + ProgramState.text.GetText( "burned" ) );
               break;

            // anything else

            default:
               ProgramUtil.SetMessage( ProgramState.text.GetText( "dropped" ) + ProgramState.text.GetOnTileName( currentItem ) );
               GameState.onMap[ x, z ] = currentItem;
               break;
         }
         beeper.BeepAcknowledge();
         InventoryUtil.Take( GameState.inventory, currentItem, 1 );
      }
   }
}
