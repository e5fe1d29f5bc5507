namespace torneTec.HostCoreServer.SystemConfiguration.Consistency
{
  using System;

  /// <summary>
  /// Specifies whether an element is to be thrown away or to be kept after consistency checking.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
  public sealed class BucketAttribute : Attribute
  {
    /// <summary>
    /// AllowMultiple is false, so a class has exactly one bucket type, fixed when the attribute is
    /// constructed.
    /// </summary>
    private readonly BucketType bucketType;

    /// <summary>
    /// Initializes a new instance of the <see cref="BucketAttribute"/> class.
    /// </summary>
    /// <param name="bucketType">Type of the bucket.</param>
    public BucketAttribute(BucketType bucketType)
    {
      this.bucketType = bucketType;
    }

    /// <summary>
    /// Gets the type of the bucket.
    /// </summary>
    /// <value>The type of the bucket.</value>
    public BucketType BucketType
    {
      get { return this.bucketType; }
    }
  }
}
