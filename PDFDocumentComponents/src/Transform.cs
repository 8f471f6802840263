namespace PDFDocumentComponents
{
    /// <summary>
    /// Converts between the <see cref="Rotation"/> quarter turns and angles in degrees, as the
    /// image rotation and text orientation commands store them.
    /// </summary>
    public static class Transform
    {
        /// <summary>
        /// Gives the quarter turn of an angle in degrees; any multiple of 360 is added or removed,
        /// so -90 gives Rotate_270 and 450 gives Rotate_90.
        /// </summary>
        public static Rotation GetRotation(int angle)
        {
            int quarters = (angle / 90) % 4;
            if (quarters < 0)
            {
                quarters += 4;
            }
            return (Rotation)quarters;
        }

        /// <summary>
        /// Gives the rotation itself when direct is true, or the rotation that undoes it when
        /// direct is false (Rotate_90 gives Rotate_270).
        /// </summary>
        public static Rotation GetRotation(Rotation rotation, bool direct)
        {
            if (direct)
            {
                return rotation;
            }
            return (Rotation)((4 - (int)rotation) % 4);
        }

        /// <summary>
        /// Gives the angle in degrees of a quarter turn: Rotate_270 gives 270.
        /// </summary>
        public static int GetAngle(Rotation rotation)
        {
            return (int)rotation * 90;
        }
    }
}
