namespace ivF1 {

    ///<summary>
    /// Delegate type for a method that creates a channel that configures electronic equalisation.
    ///</summary>
    ///<param name="fpa">The fpa on which to create the channel. No precondition required.</param>
    ///<param name="firstElement">The first element in the range to equalise. Must be greater than or equal to 1 and less than or equal to 128.</param>
    ///<param name="lastElement">The last element in the range to equalise. Must be greater than or equal to 1 and less than or equal to 128. Also must be greater than or equal to firstElement.</param>
    public delegate ivF1PhysicalChannel CreateElectronicEqualisationChannelDelegate(ivFPA128M fpa, 
                                                                                    int firstElement,
                                                                                    int lastElement);
    ///<summary>
    /// Delegate type for a method that deletes a channel used by the electronic equalisation.
    ///</summary>
    ///<param name="fpa">The fpa that owns the channel. No precondition required.</param>
    public delegate void DeleteElectronicEqualisationChannelDelegate(ivFPA128M fpa);
}
