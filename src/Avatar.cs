namespace Game
{
   /// <summary>
   /// The player's name and appearance; a new one is the default avatar.
   /// </summary>
   internal class Avatar
   {
      public string name = ProgramState.text.GetText( "defaultName" );

      public byte hairType;
      public byte eyeType;
      public byte mouthType;

      public short skinColour = Constant.PERMITTED_FACE_COLOURS[ 0 ];
      public short eyeColour = Constant.PERMITTED_EYE_COLOURS[ 0 ];
      public short hairColour = Constant.PERMITTED_HAIR_COLOURS[ 0 ];
      public short mouthColour = Constant.PERMITTED_MOUTH_COLOURS[ 0 ];
   }
}
