using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.WelmeRen.Core
{
  /// <summary>
  /// Stocke les infos d'une commande du shell : son identifiant et l'usage des raccourcis par défaut.
  /// La commande est tirée de <see cref="IoC"/>, par son <see cref="ShellCommandId"/>
  /// </summary>
  /// <remarks>Contient les méthodes de sérialisation</remarks>
  internal class ShellCommandInfo : IXmlSerializable
  {
    #region Sérialisation

    /// <summary>
    /// Noeud de sérialisation : préférences utilisateur des raccourcis claviers, principalement
    /// </summary>
    public const string XmlNode = "commandInfo";

    /// <summary>
    /// ID de la <see cref="IShellCommand"/> associée
    /// </summary>
    public const string ShellCommandIdAttribute = "commandId";
    /// <summary>
    /// Utilisateur a personnalisé les raccourcis ?
    /// </summary>
    public const string HasDefaultShortcutsAttribute = "defaultShortcuts";

    #endregion sérialisation


    #region Constructor

    public ShellCommandInfo()
    {
      // Placeholder id. ReadXml overwrites it with the stored one.
      ShellCommandId = Guid.NewGuid();
      HasDefaultShortcuts = true;
    }

    #endregion

    private IShellCommand _shellCommand; // la commande associée, depuis l'id

    /// <summary>
    /// Récupère la <see cref="IShellCommand"/> associée à la commande via son ID, via <see cref="IoC"/>
    /// </summary>
    public IShellCommand ShellCommand
    {
      get
      {
        // Only a found command is cached. When no command with this id exists, the container is
        // queried again on every read.
        if (_shellCommand != null)
        {
          return _shellCommand;
        }

        var all = IoC.Default.GetAll<IShellCommand>();
        _shellCommand = all.FirstOrDefault(c => c.Id == ShellCommandId);
        return _shellCommand;
      }
    }

    public Guid ShellCommandId { get; set; }

    public bool HasDefaultShortcuts { get; set; }

    #region IXmlSerializable

    public void ReadXml(XmlReader reader)
    {
      if (reader == null)
      {
        throw new ArgumentNullException("reader");
      }

      XmlHelper.ReadXmlTag(reader, () =>
      {
        // A missing or empty value gives Guid.Empty through GetValueOrDefault.
        ShellCommandId = XmlHelper.ReadGuidAttribute(reader, ShellCommandIdAttribute, true).GetValueOrDefault();
        // A missing attribute means defaults are used, matching WriteXml, which writes it only
        // when false.
        HasDefaultShortcuts = XmlHelper.ReadBoolAttribute(reader, HasDefaultShortcutsAttribute, false) ?? true;
      }, null);
    }

    public void WriteXml(XmlWriter writer)
    {
      if (writer == null)
      {
        throw new ArgumentNullException("writer");
      }

      XmlHelper.WriteXmlTag(writer, XmlNode, () =>
      {
        writer.WriteAttributeString(ShellCommandIdAttribute, ShellCommandId.ToString());
        if (!HasDefaultShortcuts)
        {
          // Written as "False" by bool.ToString, which the reader parses back.
          writer.WriteAttributeString(HasDefaultShortcutsAttribute, HasDefaultShortcuts.ToString());
        }
      });
    }

    public System.Xml.Schema.XmlSchema GetSchema()
    {
      return null;
    }

    #endregion
  }
}
