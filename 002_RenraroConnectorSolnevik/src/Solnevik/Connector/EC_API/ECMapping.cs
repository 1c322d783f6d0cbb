/*
 * Holds one field mapping read from an EC API channel configuration: the entity it belongs to, the
 * source expression and target name, and how the value is output and typed. All fields are
 * readonly, and the Is... properties classify a mapping from its OutputKind and ExpressionType.
 */
using System;

namespace Renraro.Connector.Solnevik
{
    public class ECMapping : ICloneable  //immutable
    {
        public readonly ECEntity Entity;
        public readonly string From;
        public readonly string To;
        public readonly ECOutputKind OutputKind;
        public readonly ECExpressionType ExpressionType;
        public readonly ECTypeSimplified TypeSimplified;
        public readonly string ECommerceHelp;
        
        public ECMapping(ECEntity entity, string from, string to, ECOutputKind outputKind, ECExpressionType expressionType, ECTypeSimplified typeSimplified, string eCommerceHelp)
        {
            Entity = entity;
            From = from;
            To = to;
            OutputKind = outputKind;
            ExpressionType = expressionType;
            TypeSimplified = typeSimplified;
            ECommerceHelp = eCommerceHelp;
        }

        /// <summary>
        /// Builds a new instance from the same field values; because the fields are readonly, the
        /// copy and the original stay equal.
        /// </summary>
        public object Clone()
        {
            return new ECMapping(Entity, From, To, OutputKind, ExpressionType, TypeSimplified, ECommerceHelp);
        }

        public override string ToString()
        {
            // For example, OutputKind Field with From "ProductName" and To "Name" gives "Field:
            // Name=ProductName".
            return $"{OutputKind}: {To}={From}";
        }
        
        public bool IsKeyField { get { return OutputKind == ECOutputKind.KeyField; } }
        public bool IsField { get { return OutputKind == ECOutputKind.Field; } }
        public bool IsFieldOrKeyField { get { return IsKeyField || IsField; } }

        /// <summary>
        /// This check and the three below it also require ExpressionType FeatureName, so an Image
        /// output kind with any other expression type is not treated as an image.
        /// </summary>
        public bool IsRelatedCategory { get { return ExpressionType == ECExpressionType.FeatureName && OutputKind == ECOutputKind.RelatedCategory; } }
        public bool IsRelatedProduct { get { return ExpressionType == ECExpressionType.FeatureName && OutputKind == ECOutputKind.RelatedProduct; } }
        public bool IsImage { get { return ExpressionType == ECExpressionType.FeatureName && OutputKind == ECOutputKind.Image; } }
        public bool IsAttachment { get { return ExpressionType == ECExpressionType.FeatureName && OutputKind == ECOutputKind.Attachment; } }
    }
}
