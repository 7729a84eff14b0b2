/*
 * Exception type with no added members, told apart only by its type.
 */
using System;

namespace Rendania.Model {
  public class UpdateVerificationException : Exception {
  }
}
