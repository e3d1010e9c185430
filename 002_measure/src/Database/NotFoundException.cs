/*
 * Exception that records the Type that was not found, with an optional message.
 */
using System;
namespace measure.Database {

  public class NotFoundException : Exception {
    public readonly Type t;

    public NotFoundException(Type t) {
      this.t = t;
    }

    public NotFoundException(Type t, string s) : base(s) {
      this.t = t;
    }
  }
}
