/*
 * Defines a protobuf request message whose single boolean, field 1, asks the server to generate a
 * self authentication URL. The public WriteTo and MergeFrom(CodedInputStream) methods hand off to
 * the Google.Protobuf runtime, which calls back into the explicit InternalWriteTo and
 * InternalMergeFrom implementations to do the field-level work. Fields this schema does not
 * recognise are kept in an unknown-field set. That set is written back out on serialization and
 * also counts toward equality, hashing and size. The message descriptor is looked up by position
 * in the shared service reflection class.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace PelteRia.grpc {

  #region Messages
  ///<summary>
  /// Request from client to server to generate a self authentification URL
  ///</summary>
  public sealed class GenerateSelfAuthUrl : pb::IMessage<GenerateSelfAuthUrl>
      , pb::IBufferMessage
  {
    /// <summary>
    /// The shared parser builds each parsed message from an empty instance made by the
    /// parameterless constructor.
    /// </summary>
    private static readonly pb::MessageParser<GenerateSelfAuthUrl> _parser = new pb::MessageParser<GenerateSelfAuthUrl>(() => new GenerateSelfAuthUrl());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<GenerateSelfAuthUrl> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 2 selects the third message type in the shared file descriptor, so the lookup
      // depends on message order in that file.
      get { return global::PelteRia.grpc.PelteRiaConnectionAddinServiceReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public GenerateSelfAuthUrl() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public GenerateSelfAuthUrl(GenerateSelfAuthUrl other) : this() {
      genSelfAuthUrl_ = other.genSelfAuthUrl_;
      // The unknown-field set goes through UnknownFieldSet.Clone rather than being assigned
      // directly, so the copy does not reuse the source's set object.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public GenerateSelfAuthUrl Clone() {
      return new GenerateSelfAuthUrl(this);
    }

    /// <summary>Field number for the "gen_self_auth_url" field.</summary>
    public const int GenSelfAuthUrlFieldNumber = 1;
    /// <summary>
    /// False is the proto3 default: it is never written to the wire and cannot be told apart from
    /// an unset field.
    /// </summary>
    private bool genSelfAuthUrl_;
    /// <summary>
    /// Generate and get self_auth_url
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool GenSelfAuthUrl {
      get { return genSelfAuthUrl_; }
      set {
        genSelfAuthUrl_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as GenerateSelfAuthUrl);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(GenerateSelfAuthUrl other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (GenSelfAuthUrl != other.GenSelfAuthUrl) return false;
      // Unknown fields also take part in equality, so two messages with the same flag but
      // different unrecognised data compare unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // The flag is mixed in only when true, so a default message with no unknown fields hashes to
      // 1.
      if (GenSelfAuthUrl != false) hash ^= GenSelfAuthUrl.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (GenSelfAuthUrl != false) {
        // Tag 8 is field number 1 shifted left by three bits, combined with wire type 0 (varint).
        output.WriteRawTag(8);
        output.WriteBool(GenSelfAuthUrl);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (GenSelfAuthUrl != false) {
        // The field costs one byte for the tag plus one byte for the bool varint, so a true flag
        // with no unknown fields gives a size of 2, and a default message gives 0.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(GenerateSelfAuthUrl other) {
      if (other == null) {
        return;
      }
      // Only a true value is copied, so merging a message whose flag is false never clears a flag
      // that is already true here.
      if (other.GenSelfAuthUrl != false) {
        GenSelfAuthUrl = other.GenSelfAuthUrl;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag other than 8 is stored as an unknown field, including field 1 sent with a
            // different wire type.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // If field 1 appears more than once, each read overwrites the last, so the final value
            // in the input wins.
            GenSelfAuthUrl = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion
