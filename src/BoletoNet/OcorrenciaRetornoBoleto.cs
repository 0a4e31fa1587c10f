/*
 * Return-file occurrence codes for a boleto. Each value carries a Description attribute with
 * Portuguese display text, which can be read through reflection. Values 1–12 cover registration
 * and changes, 21–38 cover settlements, write-offs, protest steps and fees, 51–53 cover DDA
 * outcomes, and 98 and 99 are partial settlement and rejection. Numbers in the gaps, such as
 * 13–20, 24 or 54–97, have no member. Casting them yields an unnamed value with no Description.
 */
using System.ComponentModel;

namespace BoletoNet
{
  /// <summary>
  /// The underlying type is short, so every code must fit in 16 bits, and conversions to int widen
  /// without loss.
  /// </summary>
  public enum OcorrenciaRetornoBoleto : short
  {
    /// <summary>
    /// Zero is the enum's default, so an uninitialized field reads as Sem_retorno rather than as an
    /// error.
    /// </summary>
    [Description("Sem retorno")]
    Sem_retorno = 0,

    [Description("Registro confirmado")]
    Registro_Confirmado = 1,

    [Description("Baixa manual confirmada")]
    Baixa_Manual_Confirmada = 2,

    [Description("Concessão de abatimento")]
    Concessao_abatimento = 3,

    [Description("Cancelamento de abatimento")]
    Cancelamento_abatimento = 4,

    [Description("Vencimento Alterado")]
    Vencimento_Alterado = 5,

    [Description("Uso da empresa alerado")]
    Uso_Empresa_Alterado = 6,

    [Description("Prazo de protesto alterado")]
    Prazo_protesto_alterado = 7,

    [Description("Prazo de devolução alterado")]
    Prazo_devolucao_alterado = 8,

    [Description("Alteração confirmada")]
    Alteracao_confirmada = 9,

    [Description("Alteração com reemissão de boleto confirmada")]
    Alteracao_com_reemissao_confirmada = 10,

    [Description("Alteração da opção de Protesto para Devolução Confirmada")]
    Alteracao_protesto_devolucao_confirmada = 11,

    [Description("Alteração da opção de Devolução para Protesto Confirmada")]
    Alteracao_devolucao_protesto_confirmada = 12,

    /// <summary>
    /// Numbering restarts at 21 here, and 24 is skipped between devolução and protesto write-offs.
    /// </summary>
    [Description("Liquidação normal")]
    Liquidacao_normal = 21,

    [Description("Liquidação em Cartório")]
    Liquidacao_em_cartorio = 22,

    [Description("Baixa por devolução")]
    Baixa_devolucao = 23,

    [Description("Baixa por protesto")]
    Baixa_protesto = 25,

    [Description("Título enviado para cartório")]
    Titulo_enviado_cartorio = 26,

    [Description("Sustação de protesto")]
    Sustacao_protesto = 27,

    [Description("Estorno de Protesto")]
    Estorno_Protesto = 28,

    [Description("Estorno de Sustação de Protesto")]
    Estorno_Sustacao_Protesto = 29,

    [Description("Alteração de título")]
    Alteracao_titulo = 30,

    [Description("Tarifa sobre Título Vencido")]
    Tarifa_titulo_vencido = 31,

    [Description("Outras Tarifas de Alteração")]
    Outras_tarifas_alteracao = 32,

    [Description("Estorno de Baixa / Liquidação")]
    Estorno_baixa_liquidacao = 33,

    [Description("Tarifas diversas")]
    Tarifas_diversas = 34,

    [Description("Liquidação online")]
    Liquidacao_online = 35,

    [Description("Estorno liquidação online")]
    Estorno_liquidacao_online = 36,

    [Description("Transferência para a cobrança simples")]
    Transferencia_cobranca_simples = 37,

    [Description("Transferência para a cobrança descontada")]
    Transferencia_cobranca_descontada = 38,

    /// <summary>
    /// DDA outcomes start at 51, leaving 39–50 undefined.
    /// </summary>
    [Description("Reconhecido pelo pagador DDA")]
    Reconhecido_pelo_pagador_DDA = 51,

    [Description("Não reconhecido pelo pagador DDA")]
    Nao_Reconhecido_pelo_pagador_DDA = 52,

    [Description("Recusado no DDA")]
    Recusado_DDA = 53,

    /// <summary>
    /// 98 and 99 sit apart from the other groups.
    /// </summary>
    [Description("Liquidação parcial")]
    Liquidacao_parcial = 98,

    [Description("Registro rejeitado")]
    Registro_rejeitado = 99
  }
}
